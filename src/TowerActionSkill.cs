using UnityEngine;

/// <summary>
/// Tower action whose click spawns a skill effect for the tower above it.
/// </summary>
public class TowerActionSkill : TowerAction {

	public TowerSkillEffect effectPrefab;

	protected override void Clicked () {
		Tower tower = GetComponentInParent<Tower> ();
		// Set right after spawning, before the effect's Start runs.
		TowerSkillEffect effect = Instantiate (effectPrefab);
		effect.tower = tower;
		effect.radiusCollider = tower.GetComponent<CircleCollider2D> ();
	}
}
