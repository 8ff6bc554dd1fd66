using UnityEngine;

/// <summary>
/// Icon of a user action; a click on it raises "UserUiClick" with this object, which the TowerAction
/// on the same object waits for.
/// </summary>
public class UserActionIcon : MonoBehaviour {

	void OnMouseUpAsButton () {
		EventManager.TriggerEvent ("UserUiClick", gameObject, null);
	}
}
