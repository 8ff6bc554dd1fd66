using UnityEngine;

public class AttackRanged : MonoBehaviour {

	public GameObject arrowPrefab;

	/// <summary>
	/// Spawns a copy of arrowPrefab at this object, turned to face the target.
	/// </summary>
	public void Fire (Transform target) {
		Vector2 direction = target.position - transform.position;
		float angle = Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg;
		Instantiate (arrowPrefab, transform.position, Quaternion.AngleAxis (angle, Vector3.forward));
	}
}
