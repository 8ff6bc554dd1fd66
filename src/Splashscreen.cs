/*
 * Waits delayTime seconds in a coroutine after the scene starts, then loads the scene named by
 * sceneName.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Splashscreen : MonoBehaviour {

    public string sceneName;
    public float delayTime;

    // Use this for initialization
    void Start () {
        StartCoroutine (WaitForSceneLoad ());
    }

    IEnumerator WaitForSceneLoad () {
        yield return new WaitForSeconds (delayTime);
        SceneManager.LoadScene (sceneName);
    }
}
