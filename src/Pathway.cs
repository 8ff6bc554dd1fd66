using System;
using UnityEngine;

/// <summary>
/// Enemy path; its waypoints are its Waypoint children, in order.
/// </summary>
public class Pathway : MonoBehaviour {

	/// <summary>
	/// The waypoint after currentWaypoint (the first one for null), or null after the last one.
	/// </summary>
	public Waypoint GetNextWaypoint (Waypoint currentWaypoint) {
		Waypoint[] waypoints = GetComponentsInChildren<Waypoint> ();
		int next = Array.IndexOf (waypoints, currentWaypoint) + 1;
		return next < waypoints.Length ? waypoints[next] : null;
	}

	/// <summary>
	/// The point offset units back along the path from position, toward the waypoints already passed
	/// and no further than the first one. destination becomes the waypoint that then lies ahead.
	/// </summary>
	public Vector2 GetOffsetPosition (ref Waypoint destination, Vector2 position, float offset) {
		Waypoint[] waypoints = GetComponentsInChildren<Waypoint> ();
		for (int i = Array.IndexOf (waypoints, destination) - 1; i >= 0; i--) {
			Vector2 passed = waypoints[i].transform.position;
			float distance = Vector2.Distance (position, passed);
			if (distance > offset) {
				return Vector2.MoveTowards (position, passed, offset);
			}
			offset -= distance;
			position = passed;
			destination = waypoints[i];
		}
		return position;
	}
}
