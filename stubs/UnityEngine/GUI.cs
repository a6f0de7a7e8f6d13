// Stand-in for UnityEngine's immediate-mode GUI: buttons are recorded and clicked by the host.
namespace UnityEngine {
	public static class GUI {
		// True in the OnGUI pass after the host clicked this label (Engine.ClickGui).
		public static bool Button(Rect position, string text) {
			return Engine.GuiButton(text);
		}

		// Nothing is drawn.
		public static void Label(Rect position, string text, GUIStyle style) {
		}
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState {
		public Color textColor;
	}
}
