// Stand-in of the Unity engine's UI (UnityEngine.UI) for running the game's scripts outside Unity.
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = "";
		public Font font;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class RawImage : Graphic {
		public Texture texture;
	}

	/// <summary>
	/// Unlike Unity, which clicks on pointer input only while interactable, this stub never clicks
	/// itself: onClick fires only when invoked.
	/// </summary>
	public class Button : MonoBehaviour {
		public class ButtonClickedEvent : UnityEvent {
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public bool interactable = true;
	}

	public class InputField : MonoBehaviour {
		public class OnChangeEvent : UnityEvent<string> {
		}

		public OnChangeEvent onValueChanged = new OnChangeEvent();
		string value = "";

		// Setting a different text tells onValueChanged, as typing does.
		public string text {
			get { return value; }
			set {
				string newValue = value ?? "";
				if (newValue != this.value) {
					this.value = newValue;
					onValueChanged.Invoke(newValue);
				}
			}
		}
	}

	public class ScrollRect : MonoBehaviour {
		public bool vertical = true;
	}

	public class GridLayoutGroup : MonoBehaviour {
		public Vector2 cellSize = new Vector2(100f, 100f);
	}
}
