// Stand-in of the Unity engine's events (UnityEngine.Events, UnityEngine.EventSystems) for running the game's scripts
// outside Unity, and a marker of UnityEngine.Networking, which the game names but whose types it does not use.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// Calls its listeners in the order they were added; one added during a call waits for the next.
	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) {
				call();
			}
		}
	}

	public class UnityEvent<T0> {
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) {
			foreach (UnityAction<T0> call in listeners.ToArray()) {
				call(arg0);
			}
		}
	}
}

namespace UnityEngine.EventSystems {
	public interface IDragHandler {
		void OnDrag(PointerEventData eventData);
	}

	public class PointerEventData {
		// How far the pointer moved since the last event.
		public Vector2 delta { get; set; }
	}
}

namespace UnityEngine.Networking {
	class NamespaceMarker {
	}
}
