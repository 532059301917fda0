// Stand-in for the Unity 4.6 engine: the immediate-mode GUI. Nothing is drawn: what OnGUI draws in
// a frame is kept in Host.Gui for the host to show. Buttons are never clicked here (the host calls
// the button's method itself).
using System.Collections.Generic;

namespace UnityEngine
{
	public class GuiEntry
	{
		public string Kind;
		public string Text;
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
		public GUIStyle label => GetStyle("label");
		public GUIStyle GetStyle(string styleName)
		{
			if (!styles.TryGetValue(styleName, out GUIStyle s)) styles[styleName] = s = new GUIStyle();
			return s;
		}
	}

	public static class GUI
	{
		static GUISkin current;
		public static GUISkin skin
		{
			get { if (current == null) current = new GUISkin(); return current; }
			set { current = value; }
		}
		// Inside GUILayout.BeginArea a rectangle is placed from the area's corner; what lies wholly
		// outside the area is clipped away, so nothing of it is drawn.
		internal static Rect? area;
		static void Add(string kind, Rect r, string text)
		{
			if (area is Rect a)
			{
				r = new Rect(r.x + a.x, r.y + a.y, r.width, r.height);
				if (r.x >= a.x + a.width || r.x + r.width <= a.x || r.y >= a.y + a.height || r.y + r.height <= a.y) return;
			}
			Host.Gui.Add(new GuiEntry { Kind = kind, Text = text });
		}
		public static void Label(Rect position, string text) => Add("Label", position, text);
		public static void Label(Rect position, string text, GUIStyle style) => Add("Label", position, text);
		public static void Box(Rect position, string text, GUIStyle style) => Add("Box", position, text);
		public static bool Button(Rect position, string text) { Add("Button", position, text); return false; }
		public static void DrawTexture(Rect position, Texture image) => Add("Texture", position, image == null ? null : image.name);
		internal static void BeginFrame() => Host.Gui.Clear();
		internal static void Reset() { current = null; area = null; }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) => GUI.area = screenRect;
		public static void EndArea() => GUI.area = null;
	}
}
