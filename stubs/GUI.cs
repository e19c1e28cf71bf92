// Stand-in for the Unity engine, not the real thing: the immediate-mode GUI records what each OnGUI pass draws, in place of the renderer.
using System.Collections.Generic;

namespace UnityEngine {
	public static class GUI {
		// "style text" for a Label, "box text" and "button text", in drawing order.
		public static List<string> drawn = new List<string>();
		static GUISkin current, standard = new GUISkin();

		// A default skin while none is set, as in the engine.
		public static GUISkin skin { get { return current ?? standard; } set { current = value; } }

		public static void Label(Rect position, string text, string style) { drawn.Add((style + " " + text).Trim()); }
		public static void Box(Rect position, string text) { drawn.Add("box " + text); }

		// True when the host's click of this frame falls inside; the first button hit takes the click.
		public static bool Button(Rect position, string text) {
			drawn.Add("button " + text);
			if (Input.click == null || !position.Contains(Input.click.Value)) return false;
			Input.click = null;
			return true;
		}
	}

	public class GUISkin : Object {
		public GUIStyle box = new GUIStyle(), button = new GUIStyle();
	}

	public class GUIStyle {
		public Font font;
		public int fontSize;
	}

	public class Font : Object {}
	public class Texture : Object {}
	public class Texture2D : Texture {}

	// pixelInset is the texture's rect in screen pixels.
	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;
		public bool HitTest(Vector2 screenPosition) { return pixelInset.Contains(screenPosition); }
	}
}
