/*
 * Holds inspector-editable data for one upgrade: gem price, upgrade time, skip cost, star
 * requirement, the skill and level it targets, its button and description.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UpgradeItem {
	public string nameItem;
	public int priceGems;
	public int upgradeTime;
	public int priceSkipTime;
	public int starRequired;

	[Space]
	public SkillType skillType;
	public LevelSkill levelSkill;

	[Space]
	public Button buttonItem;
	[Space]
	[TextArea]
	public string desc;

	public enum LevelSkill{
		None,
		One,
		Two,
		Three,
		Four 
	}

	public enum SkillType
	{
		None,
		Barrack,
		Archer,
		Cannon,
		Mage,
		FireStorm,
		DarkSword
	}
}
