/*
 * Locks a button at Start when LevelRequired exceeds the number of opened levels plus one.
 */
using UnityEngine;
using UnityEngine.UI;

public class KatalogLock : MonoBehaviour {

	Button button;
	public int LevelRequired;

	// Use this for initialization
	void Start () {
		button = gameObject.GetComponent<Button>();

		// Example: 3 opened levels gives 4, so LevelRequired 5 locks.
		int levelBuka = DataManager.instance.progress.openedLevels.Count+1;
		Debug.Log ("Level Terakhir yang kebuka "+levelBuka);
		if (LevelRequired > levelBuka) {
			button.interactable = false;
		}else{
			button.interactable = true;
		}



	}
}
