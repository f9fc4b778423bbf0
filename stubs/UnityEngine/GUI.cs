// Plain stand-in for the Unity engine, written from what the scripts in src/ call: the immediate-mode GUI.
// A click that the host queued is taken by the first control whose rectangle holds it; what is drawn is recorded.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum EventType { KeyDown = 4, KeyUp = 5, Repaint = 7 }

	public sealed class Event
	{
		internal static Event s_Current = new Event();
		internal EventType m_Type = EventType.Repaint;
		internal KeyCode m_KeyCode;
		internal bool m_Shift;

		/// <summary>
		/// The same event object is current throughout, a repaint unless its fields are set, unlike
		/// Unity, which hands each event of a frame to the GUI in turn.
		/// </summary>
		public static Event current { get { return s_Current; } }
		public EventType type { get { return m_Type; } }
		public KeyCode keyCode { get { return m_KeyCode; } }
		public bool shift { get { return m_Shift; } }
	}

	public sealed class GUIContent
	{
		internal string m_Text;
		public GUIContent(string text) { m_Text = text; }
	}

	public sealed class GUIStyleState
	{
		public Texture2D background { get; set; }
	}

	public sealed class GUIStyle
	{
		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			font = other.font;
			alignment = other.alignment;
			normal = other.normal;
			hover = other.hover;
			active = other.active;
			focused = other.focused;
			onNormal = other.onNormal;
			onHover = other.onHover;
			onActive = other.onActive;
			onFocused = other.onFocused;
		}

		public Font font { get; set; }
		public TextAnchor alignment { get; set; }
		// Assigning a state copies it into the style, as Unity does, so one state can be set and assigned to many styles.
		static GUIStyleState Copy(GUIStyleState s) { return new GUIStyleState { background = s.background }; }
		GUIStyleState m_Normal = new GUIStyleState(), m_Hover = new GUIStyleState(), m_Active = new GUIStyleState(), m_Focused = new GUIStyleState();
		GUIStyleState m_OnNormal = new GUIStyleState(), m_OnHover = new GUIStyleState(), m_OnActive = new GUIStyleState(), m_OnFocused = new GUIStyleState();
		public GUIStyleState normal { get { return m_Normal; } set { m_Normal = Copy(value); } }
		public GUIStyleState hover { get { return m_Hover; } set { m_Hover = Copy(value); } }
		public GUIStyleState active { get { return m_Active; } set { m_Active = Copy(value); } }
		public GUIStyleState focused { get { return m_Focused; } set { m_Focused = Copy(value); } }
		public GUIStyleState onNormal { get { return m_OnNormal; } set { m_OnNormal = Copy(value); } }
		public GUIStyleState onHover { get { return m_OnHover; } set { m_OnHover = Copy(value); } }
		public GUIStyleState onActive { get { return m_OnActive; } set { m_OnActive = Copy(value); } }
		public GUIStyleState onFocused { get { return m_OnFocused; } set { m_OnFocused = Copy(value); } }

		// No fonts: a fixed 8 by 20 pixels a character.
		public Vector2 CalcSize(GUIContent content) { return new Vector2((content.m_Text ?? "").Length * 8, 20); }
	}

	public sealed class GUISkin
	{
		readonly Dictionary<string, GUIStyle> m_Styles = new Dictionary<string, GUIStyle>();

		/// <summary>
		/// A name the skin lacks gets a new blank style, kept for later calls, unlike Unity, which
		/// finds only the styles the skin holds.
		/// </summary>
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s;
			if (!m_Styles.TryGetValue(styleName, out s)) m_Styles[styleName] = s = new GUIStyle();
			return s;
		}
	}

	public static class GUIUtility
	{
		public static Vector2 ScreenToGUIPoint(Vector2 screenPoint) { return screenPoint; }
	}

	public static class GUI
	{
		internal static Vector2? s_Click;
		internal static string s_Typed;
		static Vector2? s_FrameClick;

		public static GUISkin skin { get; set; } = new GUISkin();

		internal static void BeginFrame()
		{
			s_FrameClick = s_Click;
			s_Click = null;
		}

		static bool Clicked(Rect position)
		{
			if (s_FrameClick == null || !position.Contains(s_FrameClick.Value)) return false;
			s_FrameClick = null;
			return true;
		}

		static void Draw(string kind, string text, Rect position) { Host.Drawn.Add(kind + " " + text + " @" + position); }

		public static bool Button(Rect position, string text) { return Button(position, text, null); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Draw("Button", text, position);
			return Clicked(position);
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			Draw("Toggle", text, position);
			return Clicked(position) ? !value : value;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			Vector2? click = s_FrameClick;
			if (!Clicked(position)) return value;
			return leftValue + (click.Value.x - position.x) / position.width * (rightValue - leftValue);
		}

		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb)
		{
			Vector2? click = s_FrameClick;
			if (!Clicked(position)) return value;
			return topValue + (click.Value.y - position.y) / position.height * (bottomValue - topValue);
		}

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			if (s_Typed != null)
			{
				text = (text ?? "") + s_Typed;
				s_Typed = null;
				if (text.Length > maxLength) text = text.Substring(0, maxLength);
			}
			Draw("TextField", text, position);
			return text;
		}

		public static void Box(Rect position, GUIContent content) { Draw("Box", content.m_Text, position); }
		public static void Box(Rect position, string text) { Draw("Box", text, position); }
		public static void Box(Rect position, string text, GUIStyle style) { Draw("Box", text, position); }
		public static void Label(Rect position, string text) { Draw("Label", text, position); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", text, position); }
		public static void DrawTexture(Rect position, Texture image) { Draw("Texture", image != null ? image.name : "", position); }
	}

	public static class GL
	{
		/// <summary>
		/// GL and Gizmos calls draw nothing here, unlike Unity, which renders the given vertices,
		/// colours and icons.
		/// </summary>
		public static void Color(Color c) { }
		public static void Vertex(Vector3 v) { }
	}

	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name) { }
	}
}
