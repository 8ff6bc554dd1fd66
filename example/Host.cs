// The host's part, played by the Unity editor and player in the real game: it starts a scene of the
// build list (Scenes.cs), runs the frames, takes the user's clicks from standard input and prints the
// screen as text.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	/// <summary>Frame length; a power of two, so frame times add up exactly.</summary>
	public const float Step = 1f / 64;

	public static void Main (string[] args) {
		Scenes.Register ();
		string scene = args.Length > 0 ? args[0] : "Splash";
		if (!Engine.scenes.ContainsKey (scene)) {
			Console.WriteLine ("No scene " + scene + "; the scenes: " + string.Join (", ", Engine.scenes.Keys));
			return;
		}
		Engine.Load (scene);
		Engine.Frame (Step);
		Print ();
		for (string line; (line = Console.ReadLine ()) != null && line.Trim () != "quit";) {
			string[] words = line.Trim ().Split (' ', 2);
			if (words[0] == "click" && words.Length == 2) {
				GameObject target = GameObject.Find (words[1]);
				if (target == null) {
					Console.WriteLine ("No active object " + words[1]);
					continue;
				}
				Click (target);
				Engine.Frame (Step);
			} else if (words[0] == "wait" && words.Length == 2 && float.TryParse (words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
				for (int frames = Math.Max (1, (int) Math.Round (seconds / Step)); frames > 0; frames--) {
					Thread.Sleep (TimeSpan.FromSeconds (Step));
					Engine.Frame (Step);
				}
			} else {
				Console.WriteLine ("Commands: click NAME, wait SECONDS, quit");
				continue;
			}
			Print ();
		}
	}

	/// <summary>The user's click: a Button's onClick when it is interactable, else OnMouseUpAsButton.</summary>
	public static void Click (GameObject target) {
		Button button = target.GetComponent<Button> ();
		if (button != null && button.interactable) {
			button.onClick.Invoke ();
		} else {
			target.SendMessage ("OnMouseUpAsButton");
		}
	}

	static void Print () {
		Console.WriteLine ("== " + Engine.activeScene);
		foreach (Transform root in Engine.roots) {
			Print (root, 0);
		}
	}

	static void Print (Transform t, int depth) {
		if (!t.gameObject.activeSelf) return;
		Text text = t.GetComponent<Text> ();
		Button button = t.GetComponent<Button> ();
		Console.WriteLine (new string (' ', 2 * depth) + t.name + (text != null ? ": " + text.text : "")
			+ (button == null ? "" : button.interactable ? " [button]" : " [button, not interactable]"));
		for (int i = 0; i < t.childCount; i++) {
			Print (t.GetChild (i), depth + 1);
		}
	}
}
