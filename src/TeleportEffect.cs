/*
 * In Start, finds an enemy inside the skill radius and moves it along its patrol path by
 * teleportOffset. It plays the optional effect at the enemy's old and new spots, then destroys
 * itself.
 */
using UnityEngine;

public class TeleportEffect : TowerSkillEffect
{
	public GameObject fxPrefab;
	public float teleportOffset = 1f;
	public float fxDuration = 3f;

	void Start ()
    {
		float radius = radiusCollider.radius * Mathf.Max(radiusCollider.transform.localScale.x, radiusCollider.transform.localScale.y);
		Collider2D c = Physics2D.OverlapCircle(radiusCollider.transform.position, radius, 1 << LayerMask.NameToLayer("Enemy"));
		if (c != null)
		{
			if (fxPrefab != null)
			{
				GameObject tp = Instantiate<GameObject>(fxPrefab);
				tp.transform.position = c.gameObject.transform.position;
				Destroy(tp, fxDuration);
			}

			AiStatePatrol ai = c.gameObject.GetComponent<AiStatePatrol>();
			// The destination is passed by ref, so the path query may change it; UpdateDestination
			// then refreshes patrol state after the jump.
			Vector2 pos = ai.path.GetOffsetPosition(ref ai.destination, ai.transform.position, teleportOffset);
			ai.transform.position = new Vector3(pos.x, pos.y, ai.transform.position.z);
			ai.UpdateDestination(false);

			if (fxPrefab != null)
			{
				GameObject tp = Instantiate<GameObject>(fxPrefab);
				tp.transform.position = c.gameObject.transform.position;
				Destroy(tp, fxDuration);
			}
		}

		Destroy(gameObject); //destroing self object
    }


}
