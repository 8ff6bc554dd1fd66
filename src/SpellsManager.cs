/*
 * On start, removes existing action icons under spellsFolder, then instantiates each spell prefab
 * the level's LevelManager allows.
 */
using UnityEngine;

public class SpellsManager : MonoBehaviour {

	public Transform spellsFolder;

	void Start () {
		LevelManager level = FindObjectOfType<LevelManager>();

		UserActionIcon[] old = spellsFolder.GetComponentsInChildren<UserActionIcon>();
		foreach (UserActionIcon action in old)
        {
			Destroy(action.gameObject);
        }

		foreach (GameObject action in level.allowedSpells)
		{
			Instantiate(action, spellsFolder);
		}
	}

}
