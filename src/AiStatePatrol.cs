using UnityEngine;

/// <summary>
/// Walks the enemy along its path, one waypoint after another; it stops at the last one.
/// </summary>
public class AiStatePatrol : MonoBehaviour {

	public Pathway path;
	public Waypoint destination;
	public float speed = 1f;

	void Update () {
		transform.position = Vector2.MoveTowards (transform.position, destination.transform.position, speed * Time.deltaTime);
		if (Vector2.Distance (transform.position, destination.transform.position) == 0f) {
			UpdateDestination (true);
		}
	}

	/// <summary>
	/// true takes the path's next waypoint; false keeps the destination that was set from outside
	/// (Pathway.GetOffsetPosition), so the walk resumes from the new position.
	/// </summary>
	public void UpdateDestination (bool getNextWaypoint) {
		Waypoint next = path.GetNextWaypoint (destination);
		if (getNextWaypoint && next != null) {
			destination = next;
		}
	}
}
