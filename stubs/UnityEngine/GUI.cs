// Stand-in of the Unity engine's immediate-mode GUI (what OnGUI draws goes to Engine.GuiLines) for running the game's scripts outside Unity.
namespace UnityEngine {
	public static class GUI {
		public static void Box(Rect position, string text) { Engine.GuiLines.Add("Box: " + text); }
		public static void Label(Rect position, string text) { Engine.GuiLines.Add("Label: " + text); }

		// True once after the host taps this label (Engine.TapGui).
		public static bool Button(Rect position, string text) {
			Engine.GuiLines.Add("Button: " + text);
			return Engine.GuiTapped(text);
		}
	}
}
