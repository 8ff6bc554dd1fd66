using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the player's progress; it is loaded from PlayerPrefs (as JSON) in Awake and stored again by
/// SaveGameProgress, so it survives a restart.
/// </summary>
public class DataManager : MonoBehaviour {
	public static DataManager instance;

	public GameProgress progress;

	void Awake () {
		instance = this;
		string saved = PlayerPrefs.GetString ("GameProgress");
		progress = saved == "" ? new GameProgress () : JsonUtility.FromJson<GameProgress> (saved);
	}

	public void SaveGameProgress () {
		PlayerPrefs.SetString ("GameProgress", JsonUtility.ToJson (progress));
	}
}

[System.Serializable]
public class GameProgress {
	public int Gems;
	public List<int> openedLevels = new List<int> ();
	// Stars won in each opened level, in the order of openedLevels.
	public List<int> openedLevelsStar = new List<int> ();

	public int itemAddGold;
	public int itemAddDefeatAttemp;
	public int itemAddDamageMage;
	public int itemAddDamageArcher;
	public int itemAddDamageCannon;

	public int levelBarrack;
	public int levelArcher;
	public int levelCannon;
	public int levelMage;
	public int levelSpellFireStorm;
	public int levelSpellDarkSword;
}
