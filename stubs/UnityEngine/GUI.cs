// Stand-in for Unity's immediate GUI (GUI, GUIUtility, GUISkin, GUIStyle, GUIStyleState, RectOffset,
// GUIContent) and the legacy GUITexture / GUIText components. Nothing is drawn: each call of a frame's
// OnGUI is recorded in GUI.Drawn, and GUI.Press makes a button return true on the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		/// <summary>One thing an OnGUI call drew.</summary>
		public sealed class Record
		{
			public readonly string kind;     // Label, Button, DrawTexture
			public readonly Rect rect;
			public readonly string text;     // null for DrawTexture
			public readonly string style;    // style name; null for DrawTexture
			public readonly string texture;  // the texture drawn, or the style's normal background; null if none

			internal Record(string kind, Rect rect, string text, string style, string texture)
			{
				this.kind = kind; this.rect = rect; this.text = text; this.style = style; this.texture = texture;
			}

			public override string ToString()
			{
				string s = kind + " " + rect;
				if (text != null) s += " \"" + text + "\"";
				if (style != null) s += " style=" + style;
				if (texture != null) s += " texture=" + texture;
				return s;
			}
		}

		static GUISkin s_skin;
		static readonly List<string> s_pending = new List<string>();
		static readonly List<string> s_armed = new List<string>();

		/// <summary>What OnGUI drew in the last frame (filled while a frame runs).</summary>
		public static List<Record> Drawn = new List<Record>();

		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;

		/// <summary>Null sets the default skin, as in Unity.</summary>
		public static GUISkin skin
		{
			get { if ((object)s_skin == null) s_skin = GUISkin.CreateDefault(); return s_skin; }
			set { s_skin = (object)value == null ? GUISkin.CreateDefault() : value; }
		}

		public static void Label(Rect position, string text) { Label(position, text, skin.label); }
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Drawn.Add(new Record("Label", position, text, StyleName(style), Background(style)));
		}

		public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			string styleName = StyleName(style);
			Drawn.Add(new Record("Button", position, text, styleName, Background(style)));
			int i = s_armed.IndexOf(text ?? "");
			if (i < 0 && styleName != null) i = s_armed.IndexOf(styleName);
			if (i < 0) return false;
			s_armed.RemoveAt(i);
			return true;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			if (image == null)
			{
				Debug.LogWarning("null texture passed to GUI.DrawTexture");
				return;
			}
			Drawn.Add(new Record("DrawTexture", position, null, null, image.name));
		}

		/// <summary>Host: on the next frame, a GUI.Button whose text or style name is this returns true (once).</summary>
		public static void Press(string textOrStyle) { s_pending.Add(textOrStyle); }

		// Engine.Frame, at the start of a frame: a new record, and the presses asked for since the last frame.
		internal static void BeginFrame()
		{
			Drawn = new List<Record>();
			s_armed.Clear();
			s_armed.AddRange(s_pending);
			s_pending.Clear();
		}

		static string StyleName(GUIStyle style) { return style == null ? null : style.name; }
		static string Background(GUIStyle style)
		{
			return style == null || style.normal.background == null ? null : style.normal.background.name;
		}
	}

	public static class GUIUtility
	{
		/// <summary>Rotates the GUI matrix by angle degrees around pivot, as Unity does.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0f);
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0f, 0f, angle), Vector3.one)
				* Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	/// <summary>A set of named styles (Unity: a ScriptableObject asset).</summary>
	public class GUISkin : Object
	{
		GUIStyle m_label = new GUIStyle { name = "label" };
		GUIStyle m_button = new GUIStyle { name = "button" };
		List<GUIStyle> m_customStyles = new List<GUIStyle>();

		internal static GUISkin CreateDefault() { GUISkin s = new GUISkin(); s.name = "Default"; return s; }

		public GUIStyle label { get { return m_label; } set { m_label = value; } }
		public GUIStyle button { get { return m_button; } set { m_button = value; } }

		public GUIStyle[] customStyles
		{
			get { return m_customStyles.ToArray(); }
			set { m_customStyles = value == null ? new List<GUIStyle>() : new List<GUIStyle>(value); }
		}

		/// <summary>The style of that name (case-insensitive); an unknown name adds a new style of that name.</summary>
		public GUIStyle GetStyle(string styleName)
		{
			if (string.Equals(m_label.name, styleName, StringComparison.OrdinalIgnoreCase)) return m_label;
			if (string.Equals(m_button.name, styleName, StringComparison.OrdinalIgnoreCase)) return m_button;
			foreach (GUIStyle s in m_customStyles)
				if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			GUIStyle added = new GUIStyle { name = styleName };
			m_customStyles.Add(added);
			return added;
		}
	}

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public RectOffset padding = new RectOffset();
		public GUIStyleState normal = new GUIStyleState();

		/// <summary>A style name converts to that style of the current skin.</summary>
		public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }

		/// <summary>Size of the content's text: about half an em a Latin character, one em a CJK one,
		/// 1.15 em a line (font size 13 when 0), plus the padding.</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			float size = fontSize > 0 ? fontSize : 13f;
			string[] lines = (content == null || content.text == null ? "" : content.text).Split('\n');
			float width = 0f;
			foreach (string line in lines)
			{
				float w = 0f;
				foreach (char c in line) w += c < '\u1100' ? 0.5f : 1f;
				width = Mathf.Max(width, w * size);
			}
			float height = lines.Length * Mathf.Round(size * 1.15f);
			return new Vector2(Mathf.Ceil(width) + padding.left + padding.right, height + padding.top + padding.bottom);
		}

		public override string ToString() { return "GUIStyle '" + name + "'"; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}

	public class GUIContent
	{
		public string text;
		public GUIContent() { text = ""; }
		public GUIContent(string text) { this.text = text; }
	}

	/// <summary>Legacy screen-space image (drawn by the camera's GUILayer in Unity).</summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	/// <summary>Legacy screen-space text.</summary>
	public class GUIText : Behaviour
	{
		public string text = "";
	}
}
