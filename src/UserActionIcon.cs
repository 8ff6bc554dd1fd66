using UnityEngine;

/// <summary>
/// Icon of a user action.
/// </summary>
public class UserActionIcon : MonoBehaviour {
}
