using UnityEngine;

/// <summary>
/// Root component of a tower; its range is the CircleCollider2D on the same object.
/// </summary>
public class Tower : MonoBehaviour {
}
