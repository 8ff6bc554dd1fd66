// Stand-in for the Unity engine (not Unity's code): the player loop and scene loading. Engine is the
// stand-in's own call for the host program, which registers the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>The build list: each scene's name and the code that builds its objects.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static readonly List<Transform> roots = new List<Transform> ();
		public static string activeScene { get; private set; }

		static bool building;
		static float time;
		static string nextScene;
		static readonly List<(GameObject obj, float at)> doomed = new List<(GameObject, float)> ();
		static readonly List<(MonoBehaviour owner, IEnumerator body, float resumeAt)> routines = new List<(MonoBehaviour, IEnumerator, float)> ();

		/// <summary>Destroys the scene's objects and builds the named one; its scripts wake once it is whole.</summary>
		public static void Load (string sceneName) {
			nextScene = null;
			foreach (Transform root in roots.ToList ()) DestroyNow (root.gameObject);
			doomed.Clear ();
			routines.Clear ();
			activeScene = sceneName;
			building = true;
			scenes[sceneName] ();
			building = false;
			Refresh ();
			StartPending ();
		}

		/// <summary>One frame: Start, Update, coroutines, then destroys and a scene load.</summary>
		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			time += deltaTime;
			StartPending ();
			foreach (MonoBehaviour b in Behaviours (All ())) {
				if (b.started && b.onEnabled) b.Send ("Update");
			}
			// A coroutine resumes once its wait is over, and ends with its object's deactivation.
			foreach (var r in routines.Where (r => time >= r.resumeAt || !r.owner.gameObject.activeInHierarchy).ToList ()) {
				routines.Remove (r);
				if (r.owner.gameObject.activeInHierarchy) Resume (r.owner, r.body);
			}
			foreach (var d in doomed.Where (d => d.at <= time).ToList ()) {
				doomed.Remove (d);
				DestroyNow (d.obj);
			}
			if (nextScene != null) Load (nextScene);
		}

		internal static void LoadAtEndOfFrame (string sceneName) {
			nextScene = sceneName;
		}

		/// <summary>Runs the coroutine to its next yield; a WaitForSeconds sets when it resumes.</summary>
		internal static void Resume (MonoBehaviour owner, IEnumerator body) {
			if (body.MoveNext ()) routines.Add ((owner, body, time + ((body.Current as WaitForSeconds)?.seconds ?? 0f)));
		}

		internal static void Destroy (GameObject obj, float delay) {
			doomed.Add ((obj, time + delay));
		}

		static void DestroyNow (GameObject obj) {
			obj.destroyed = true;
			obj.transform.Detach ();
			Refresh (obj);
		}

		/// <summary>
		/// Awake and OnEnable for what has become active, OnDisable for what no longer is: in the tree of
		/// the object that changed, else in the whole scene.
		/// </summary>
		internal static void Refresh (GameObject changed = null) {
			if (building) return;
			foreach (MonoBehaviour b in Behaviours (changed == null ? All () : Tree (changed))) {
				if (!b.awoken && b.gameObject.activeInHierarchy) {
					b.awoken = true;
					b.Send ("Awake");
				}
				bool on = b.awoken && b.enabled && b.gameObject.activeInHierarchy;
				if (on != b.onEnabled) {
					b.onEnabled = on;
					b.Send (on ? "OnEnable" : "OnDisable");
				}
			}
		}

		static void StartPending () {
			for (bool again = true; again;) {
				again = false;
				foreach (MonoBehaviour b in Behaviours (All ()).Where (b => b.onEnabled && !b.started)) {
					b.started = again = true;
					b.Send ("Start");
				}
			}
		}

		internal static T Clone<T> (T original, Transform parent) where T : Object {
			var map = new Dictionary<Object, Object> ();
			bool wasBuilding = building;
			building = true;
			GameObject copy = Copy ((original as GameObject) ?? (original as Component).gameObject, map);
			copy.name += "(Clone)";
			// Public fields are copied; references into the copied objects point at their copies.
			foreach (var pair in map.Where (p => p.Key is Component)) {
				foreach (FieldInfo f in pair.Key.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
					object value = f.GetValue (pair.Key);
					f.SetValue (pair.Value, value is Object o && map.TryGetValue (o, out Object mapped) ? mapped : value);
				}
			}
			copy.transform.Attach (parent);
			building = wasBuilding;
			Refresh (copy);
			return (T) map[original];
		}

		static GameObject Copy (GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject (source.name) { layer = source.layer, activeSelf = source.activeSelf };
			map[source] = copy;
			foreach (Component c in source.components) {
				map[c] = c is Transform ? copy.transform : copy.AddComponent (c.GetType ());
			}
			foreach (Transform child in source.transform.children) {
				Copy (child.gameObject, map).transform.Attach (copy.transform);
			}
			return copy;
		}

		internal static IEnumerable<GameObject> Tree (GameObject obj) {
			return new[] { obj }.Concat (obj.transform.children.ToList ().SelectMany (c => Tree (c.gameObject)));
		}

		internal static IEnumerable<GameObject> All () {
			return roots.ToList ().SelectMany (r => Tree (r.gameObject));
		}

		static List<MonoBehaviour> Behaviours (IEnumerable<GameObject> objects) {
			return objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>The scene is swapped at the end of the frame.</summary>
		public static void LoadScene (string sceneName) {
			Engine.LoadAtEndOfFrame (sceneName);
		}
	}
}
