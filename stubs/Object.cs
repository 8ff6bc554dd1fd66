// Stand-in for the Unity engine (not Unity's code): objects, components and the hierarchy, with only
// the members that the game's scripts call.
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Unlike Unity, this stub's Object does not override ==, so a destroyed object never compares
	/// equal to null.
	/// </summary>
	public class Object {
		public virtual string name { get; set; }

		public static T Instantiate<T> (T original) where T : Object {
			return Engine.Clone (original, null);
		}

		public static T Instantiate<T> (T original, Transform parent) where T : Object {
			return Engine.Clone (original, parent);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			T copy = Engine.Clone (original, null);
			Transform t = (copy as GameObject)?.transform ?? (copy as Component).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		/// <summary>Done at the end of the frame, or once t seconds have passed.</summary>
		public static void Destroy (Object obj, float t = 0f) {
			// Only a GameObject passes this cast; a Component throws InvalidCastException here,
			// while Unity would remove just that component.
			Engine.Destroy ((GameObject) obj, t);
		}

		public static T FindObjectOfType<T> () where T : Object {
			return Engine.All ().Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<T> ().FirstOrDefault ();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool destroyed;
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.roots.Add (transform);
		}

		public void SetActive (bool value) {
			activeSelf = value;
			Engine.Refresh (this);
		}

		public T AddComponent<T> () where T : Component {
			return (T) AddComponent (typeof (T));
		}

		internal Component AddComponent (Type type) {
			Component component = (Component) Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			Engine.Refresh (this);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// A message that no script handles is dropped silently here; Unity's SendMessage logs an
		/// error for a missing receiver by default.
		/// </summary>
		public void SendMessage (string methodName) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ()) b.Send (methodName);
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find (string name) {
			return Engine.All ().FirstOrDefault (o => o.activeInHierarchy && o.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () {
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		/// <summary>This object's and its descendants', active ones only.</summary>
		public T[] GetComponentsInChildren<T> () {
			return Engine.Tree (gameObject).Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}

		public T GetComponentInParent<T> () {
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.GetComponent<T> ();
				if (found != null) return found;
			}
			return default;
		}
	}

	/// <summary>Positions are kept relative to the parent; rotation and scale are the object's own.</summary>
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent { get; private set; }
		public int childCount => children.Count;

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Transform GetChild (int index) {
			return children[index];
		}

		/// <summary>Keeps the world position; the object becomes the parent's last child.</summary>
		public void SetParent (Transform p) {
			Vector3 world = position;
			Attach (p);
			position = world;
		}

		internal void Attach (Transform p) {
			Detach ();
			parent = p;
			(p?.children ?? Engine.roots).Add (this);
		}

		internal void Detach () {
			(parent?.children ?? Engine.roots).Remove (this);
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field in this stub: setting it sends no OnEnable or OnDisable until a later
		/// Engine.Refresh, whereas Unity's enabled property sends them at once.
		/// </summary>
		public bool enabled = true;
	}

	/// <summary>Unity's messages (Awake, Start, Update, ...) are found by name, private ones and those of base classes too.</summary>
	public class MonoBehaviour : Behaviour {
		internal bool awoken, onEnabled, started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume (this, routine);
		}

		internal void Send (string message) {
			for (Type t = GetType (); t != typeof (MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				if (m != null) {
					m.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}
}
