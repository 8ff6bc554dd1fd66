// Stand-in for the Unity engine (not Unity's code): UnityEngine.Events and UnityEngine.UI, with only
// the members that the game's scripts call. Nothing is drawn.
namespace UnityEngine.Events {
	public delegate void UnityAction ();
	public delegate void UnityAction<T0, T1> (T0 arg0, T1 arg1);

	public class UnityEvent {
		UnityAction calls;

		public void AddListener (UnityAction call) => calls += call;
		public void RemoveAllListeners () => calls = null;
		public void Invoke () => calls?.Invoke ();
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Button : MonoBehaviour {
		public bool interactable = true;
		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent ();

		public class ButtonClickedEvent : UnityEvent {}
	}

	public class Text : MonoBehaviour {
		public string text = "";
	}

	public class Image : MonoBehaviour {
		public Sprite sprite;
	}
}
