using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Named events: each event name keeps its own listeners, which get the object and the string that
/// TriggerEvent passes.
/// </summary>
public class EventManager : MonoBehaviour {

	static Dictionary<string, UnityAction<GameObject, string>> eventDictionary = new Dictionary<string, UnityAction<GameObject, string>> ();

	public static void StartListening (string eventName, UnityAction<GameObject, string> listener) {
		eventDictionary.TryGetValue (eventName, out UnityAction<GameObject, string> thisEvent);
		eventDictionary[eventName] = thisEvent + listener;
	}

	public static void StopListening (string eventName, UnityAction<GameObject, string> listener) {
		if (eventDictionary.ContainsKey (eventName)) {
			eventDictionary[eventName] -= listener;
		}
	}

	public static void TriggerEvent (string eventName, GameObject obj, string param) {
		if (eventDictionary.TryGetValue (eventName, out UnityAction<GameObject, string> thisEvent) && thisEvent != null) {
			thisEvent (obj, param);
		}
	}
}
