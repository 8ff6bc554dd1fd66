// Stand-in for the Unity engine (not Unity's code): logging, the inspector's attributes, 2D overlap,
// layers, reachability, PlayerPrefs and JsonUtility, with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.Json;

namespace UnityEngine {
	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogWarning (object message) => Console.WriteLine ("Warning: " + message);
	}

	public class TextAreaAttribute : Attribute {}
	public class SpaceAttribute : Attribute {}
	public class HideInInspector : Attribute {}
	public class ExecuteInEditMode : Attribute {}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) {}
	}

	/// <summary>Art is not drawn here: a sprite is a blank placeholder.</summary>
	public class Sprite : Object {}

	public class Collider2D : Behaviour {}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}

	public static class Physics2D {
		/// <summary>The first enabled circle collider of an active object on a layer in the mask that meets the circle.</summary>
		public static Collider2D OverlapCircle (Vector2 point, float radius, int layerMask) {
			return Engine.All ().Where (o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0)
				.SelectMany (o => o.components.OfType<CircleCollider2D> ())
				.FirstOrDefault (c => c.enabled && Vector2.Distance (point, c.transform.position)
					<= radius + c.radius * Mathf.Max (Math.Abs (c.transform.localScale.x), Math.Abs (c.transform.localScale.y)));
		}
	}

	public struct LayerMask {
		static List<string> layers;

		/// <summary>The layer's index in ProjectSettings/TagManager.asset, beside the program; -1 if none.</summary>
		public static int NameToLayer (string layerName) {
			layers ??= File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
				.SkipWhile (l => l.Trim () != "layers:").Skip (1).TakeWhile (l => l.Trim ().StartsWith ("-"))
				.Select (l => l.Trim ().Substring (1).Trim ()).ToList ();
			return layers.IndexOf (layerName);
		}
	}

	public enum NetworkReachability {
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application {
		static NetworkReachability? reachability;

		/// <summary>From this machine's network interfaces, unless set (by a test).</summary>
		public static NetworkReachability internetReachability {
			get => reachability ?? (NetworkInterface.GetAllNetworkInterfaces ().Any (n => n.OperationalStatus == OperationalStatus.Up
				&& n.NetworkInterfaceType != NetworkInterfaceType.Loopback) ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
			set => reachability = value;
		}
	}

	/// <summary>Kept in PlayerPrefs.json in the working directory, written on each change.</summary>
	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.json";

		class Store {
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int> ();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string> ();
		}

		static Store store;
		static Store Data => store ??= File.Exists (FileName) ? JsonSerializer.Deserialize<Store> (File.ReadAllText (FileName)) : new Store ();

		public static int GetInt (string key, int defaultValue = 0) => Data.ints.TryGetValue (key, out int value) ? value : defaultValue;
		public static string GetString (string key, string defaultValue = "") => Data.strings.TryGetValue (key, out string value) ? value : defaultValue;

		public static void SetInt (string key, int value) {
			Data.ints[key] = value;
			Save ();
		}

		public static void SetString (string key, string value) {
			Data.strings[key] = value;
			Save ();
		}

		public static void DeleteAll () {
			store = new Store ();
			Save ();
		}

		static void Save () => File.WriteAllText (FileName, JsonSerializer.Serialize (Data));
	}

	public static class JsonUtility {
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson (object obj) => JsonSerializer.Serialize (obj, obj.GetType (), options);
		public static T FromJson<T> (string json) => JsonSerializer.Deserialize<T> (json, options);
	}
}
