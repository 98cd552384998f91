// Engine stand-in: the immediate-mode GUI. Every call of a frame is recorded for the host;
// a button answers the host's click, a text field takes the host's typed text.
using System.Collections.Generic;

namespace UnityEngine
{

	/// <summary>The event OnGUI is handling: the stand-in's one OnGUI pass a frame is its repaint.</summary>
	public enum EventType { Repaint }
	public class Event { public static readonly Event current = new Event(); public EventType type { get { return EventType.Repaint; } } }

	public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }

	public class GUIStyle
	{
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle() { }
	}


	public static class GUI
	{
		static List<GuiCall> calls = new List<GuiCall>();
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;
		public static Color color = Color.white;
		public static int depth;

		internal static void Reset() { color = Color.white; depth = 0; BeginPass(); }
		internal static void BeginPass() { calls = new List<GuiCall>(); groups.Clear(); offset = Vector2.zero; }
		internal static List<GuiCall> EndPass() { return calls; }

		static Rect Record(string kind, Rect r, string text)
		{
			var abs = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
			calls.Add(new GuiCall { Kind = kind, Rect = abs, Text = text });
			return abs;
		}
		static string Name(Texture t) { return t == null ? null : t.name; }
		static bool Clicked(Rect abs)
		{
			if (Engine.click == null || !abs.Contains(Engine.click.Value)) return false;
			Engine.click = null;
			return true;
		}

		public static void Label(Rect r, string text) { Record("Label", r, text); }
		public static void Label(Rect r, string text, GUIStyle style) { Record("Label", r, text); }
		public static void Box(Rect r, string text) { Record("Box", r, text); }
		public static void Box(Rect r, string text, GUIStyle style) { Record("Box", r, text); }
		public static void Box(Rect r, Texture image, GUIStyle style) { Record("Box", r, Name(image)); }
		public static void DrawTexture(Rect r, Texture image) { Record("Texture", r, Name(image)); }

		public static bool Button(Rect r, string text, GUIStyle style) { return Clicked(Record("Button", r, text)); }
		public static bool Button(Rect r, Texture image, GUIStyle style) { return Clicked(Record("Button", r, Name(image))); }

		/// <summary>The field holding the host's focus point takes the text typed this frame.</summary>
		public static string TextField(Rect r, string text, GUIStyle style)
		{
			Rect abs = Record("TextField", r, text);
			if (Engine.focusPoint != null && abs.Contains(Engine.focusPoint.Value))
			{
				if (Engine.click != null && abs.Contains(Engine.click.Value)) Engine.click = null;
				if (Engine.typed != null)
				{
					// '\b' in the typed text erases the character before it, as the backspace key does.
					foreach (char ch in Engine.typed) text = ch != '\b' ? (text ?? "") + ch : string.IsNullOrEmpty(text) ? text : text.Substring(0, text.Length - 1);
					Engine.typed = null;
				}
			}
			return text;
		}
		public static void SetNextControlName(string name) { }

		public static void BeginGroup(Rect r) { groups.Push(offset); offset = new Vector2(offset.x + r.x, offset.y + r.y); }
		public static void EndGroup() { offset = groups.Count > 0 ? groups.Pop() : Vector2.zero; }
	}
}
