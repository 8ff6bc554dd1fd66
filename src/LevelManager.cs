using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour {

	/// <summary>
	/// Spell icon prefabs that this level allows; SpellsManager puts a copy of each in the spells bar.
	/// </summary>
	public List<GameObject> allowedSpells = new List<GameObject> ();
}
