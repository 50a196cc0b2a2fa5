// Stand-in for the Unity engine: IMGUI. Nothing is drawn: every GUI call records a GuiControl (GuiLog),
// and Button, TextField and the sliders answer the player's input queued for that control.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft = 0, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6 }
	public enum TextClipping { Overflow = 0, Clip = 1 }
	public enum ScaleMode { StretchToFill = 0 }

	public class RectOffset
	{
		public int left, right, top, bottom;

		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}

	public sealed class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	// A named blank style; copies keep the name.
	public sealed class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public bool wordWrap;
		public TextClipping clipping;
		public RectOffset padding = new RectOffset();
		public Font font;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = new GUIStyleState();
			normal.textColor = other.normal.textColor;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
			clipping = other.clipping;
			padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
			font = other.font;
		}
	}

	// A blank skin (Assets.Skin): any style asked for exists, made on first ask.
	public sealed class GUISkin : Object
	{
		Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		/// <summary>
		/// Here a missing name gets a new blank style that the skin keeps. Unity's GetStyle logs an
		/// error for a name the skin lacks and hands back an error style instead.
		/// </summary>
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s;
			if (!styles.TryGetValue(styleName, out s))
			{
				s = new GUIStyle();
				s.name = styleName;
				styles[styleName] = s;
			}
			return s;
		}

		/// <summary>
		/// Unity's FindStyle returns null for a name the skin lacks. This one creates and keeps the
		/// style, just as GetStyle does, so a null check after it never fires.
		/// </summary>
		public GUIStyle FindStyle(string styleName) { return GetStyle(styleName); }
	}

	public class GUIContent
	{
		public string text = "";
		public string tooltip = "";

		public GUIContent() { }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
	}

	public class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 p = new Vector3(pivotPoint.x + GUI.offset.x, pivotPoint.y + GUI.offset.y, 0);
			Matrix4x4 m = Matrix4x4.TRS(p, Quaternion.AngleAxis(angle, Vector3.forward), Vector3.one)
				* Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one);
			GUI.matrix = m * GUI.matrix;
		}
	}

	public class GUI
	{
		internal static Vector2 offset;
		static Stack<Vector2> offsets = new Stack<Vector2>();
		static string nextName, focusName;

		public static Color color = Color.white;
		public static bool enabled = true;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		/// <summary>
		/// Stays null until code sets it, and Reset sets it back to null. In Unity, GUI.skin never
		/// reads as null: with no skin set, it falls back to the built-in default skin.
		/// </summary>
		public static GUISkin skin;
		// The tooltip of the control under the mouse, set by the controls drawn so far in this frame.
		public static string tooltip = "";

		// Start of a GUI pass (each OnGUI call), as Unity resets the GUI state.
		internal static void Begin()
		{
			color = Color.white;
			enabled = true;
			matrix = Matrix4x4.identity;
			offset = Vector2.zero;
			offsets.Clear();
		}

		internal static void Reset()
		{
			Begin();
			skin = null;
			tooltip = "";
			nextName = focusName = null;
		}

		static GuiControl Record(string kind, Rect r, string text, string tip, GUIStyle style, string defaultStyle)
		{
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x + offset.x, r.y + offset.y, 0));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(r.xMax + offset.x, r.yMax + offset.y, 0));
			GuiControl c = new GuiControl();
			c.Kind = kind;
			c.Text = text ?? "";
			c.Tooltip = tip ?? "";
			c.Style = style != null ? style.name : defaultStyle;
			c.TextColor = style != null ? style.normal.textColor : Color.black;
			c.Enabled = enabled;
			c.Rect = new Rect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Abs(b.x - a.x), Mathf.Abs(b.y - a.y));
			Runtime.Record(c);
			if (c.Tooltip != "" && c.Rect.Contains(Runtime.MouseGui)) tooltip = c.Tooltip;
			return c;
		}

		static string Name(Texture t) { return (object)t == null ? "" : t.name; }
		static bool Clicked(GuiControl c) { return c.Enabled && Runtime.clickIndex == c.Index; }

		public static void Label(Rect position, string text) { Record("Label", position, text, null, null, "label"); }
		public static void Label(Rect position, GUIContent content) { Record("Label", position, content.text, content.tooltip, null, "label"); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, null, style, "label"); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Record("Label", position, Name(image), null, style, "label"); }

		public static void Box(Rect position, string text) { Record("Box", position, text, null, null, "box"); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text, null, style, "box"); }

		public static bool Button(Rect position, string text) { return Clicked(Record("Button", position, text, null, null, "button")); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(Record("Button", position, text, null, style, "button")); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Clicked(Record("Button", position, Name(image), null, style, "button")); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Clicked(Record("Button", position, content.text, content.tooltip, style, "button")); }

		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, Name(image), null, null, ""); }
		/// <summary>
		/// The scale mode is ignored, so the recorded rect is always the given position. In Unity,
		/// the scale mode decides how the image fills or fits that rect.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Record("Texture", position, Name(image), null, null, ""); }

		public static void BeginGroup(Rect position)
		{
			offsets.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup() { offset = offsets.Pop(); }

		// Nothing scrolls: the scroll position given is kept, and every control inside stays reachable.
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			offsets.Push(offset);
			offset = new Vector2(offset.x + position.x - scrollPosition.x - viewRect.x, offset.y + position.y - scrollPosition.y - viewRect.y);
			return scrollPosition;
		}

		public static void EndScrollView() { offset = offsets.Pop(); }

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			return Slider("HorizontalSlider", "horizontalslider", position, value, leftValue, rightValue);
		}

		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
		{
			return Slider("VerticalSlider", "verticalslider", position, value, topValue, bottomValue);
		}

		static float Slider(string kind, string style, Rect position, float value, float a, float b)
		{
			GuiControl c = Record(kind, position, "", null, null, style);
			if (c.Enabled && Runtime.slideIndex == c.Index) value = Mathf.Clamp(Runtime.slideValue, Mathf.Min(a, b), Mathf.Max(a, b));
			c.Value = value;
			return value;
		}

		// Typed text goes to the focused text field, or to the first one when none has focus.
		public static string TextField(Rect position, string text, int maxLength)
		{
			string controlName = nextName;
			nextName = null;
			if (enabled && Runtime.typed != null && (focusName == null || focusName == controlName))
			{
				text = Runtime.typed;
				Runtime.typed = null;
			}
			if (text != null && maxLength >= 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
			Record("TextField", position, text, null, null, "textfield");
			return text;
		}

		public static void SetNextControlName(string name) { nextName = name; }
		public static void FocusControl(string name) { focusName = name; }
	}
}
