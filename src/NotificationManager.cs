/*
 * Writes messages into one Text label; Awake makes the latest awakened instance reachable as
 * Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationManager : MonoBehaviour {
	public static NotificationManager Instance;

	public Text notificationLbl;

	void Awake () {
		Instance = this;
	}

	public void ShowNotification (string message) {
		notificationLbl.text = message;
	}
}
