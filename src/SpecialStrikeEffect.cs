/*
 * Fires one shot from the tower's ranged attack at an enemy inside the skill's radius, then
 * destroys itself, all in Start.
 */
using UnityEngine;

public class SpecialStrikeEffect : TowerSkillEffect
{
	public GameObject bulletPrefab;

	void Start ()
    {
		AttackRanged attackRanged = tower.GetComponentInChildren<AttackRanged>();
		if (attackRanged != null)
		{
			// Uses the larger axis scale so the radius matches world size, e.g. radius 1 at scale
			// (2,3) gives 3.
			float radius = radiusCollider.radius * Mathf.Max(radiusCollider.transform.localScale.x, radiusCollider.transform.localScale.y);

			Collider2D c = Physics2D.OverlapCircle(radiusCollider.transform.position, radius, 1 << LayerMask.NameToLayer("Enemy"));
			if (c != null)
			{
				GameObject tmp = attackRanged.arrowPrefab;
				// The bullet prefab is swapped in only for this Fire call and the arrow prefab is
				// restored after.
				attackRanged.arrowPrefab = bulletPrefab;
				attackRanged.Fire(c.gameObject.transform);
				attackRanged.arrowPrefab = tmp;
			}
		}
		else
		{
			Debug.Log("This tower can not use attack skills");
		}

		Destroy(gameObject); //destroing self object
    }
}
