// Stand-in for Unity's engine (UnityEngine): immediate-mode GUI/GUILayout that draw nothing; each call is recorded,
// and the host can press a button by its label or type into a text field.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public static implicit operator GUIStyle(string styleName) => new GUIStyle { name = styleName };
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle(), label = new GUIStyle(), button = new GUIStyle(), window = new GUIStyle();
	}

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		/// <summary>Controls of the current OnGUI pass ("Button:label", "Label:text", "Window:title" …).</summary>
		public static readonly List<string> Recorded = new List<string>();
		static readonly List<string> presses = new List<string>();
		static readonly Dictionary<int, string> texts = new Dictionary<int, string>();
		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin current = defaultSkin;

		/// <summary>The next button drawn with this label returns true, once.</summary>
		public static void Press(string label) => presses.Add(label);
		/// <summary>The index-th text field of a pass returns this text, once.</summary>
		public static void SetText(int index, string text) => texts[index] = text;

		internal static void Reset() { Recorded.Clear(); presses.Clear(); texts.Clear(); current = defaultSkin; }

		internal static bool Pressable(string kind, string label)
		{
			Recorded.Add(kind + ":" + label);
			return presses.Remove(label);
		}

		internal static string TextControl(string kind, string text)
		{
			int index = Recorded.FindAll(r => r.StartsWith("TextField:") || r.StartsWith("TextArea:")).Count;
			Recorded.Add(kind + ":" + text);
			if (texts.Remove(index, out var typed)) return typed;
			return text;
		}

		public static GUISkin skin { get => current; set => current = value ?? defaultSkin; }

		/// <summary>
		/// Runs the window function at once and returns clientRect unchanged, whereas Unity's
		/// window can be dragged and returns its new rect.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style = null)
		{
			Recorded.Add("Window:" + text);
			func(id);
			return clientRect;
		}
		public static void Label(Rect position, string text, GUIStyle style = null) => Recorded.Add("Label:" + text);
		/// <summary>
		/// Gives true only after Press with this label and never from the mouse, unlike Unity's
		/// button, which answers clicks.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style = null) => Pressable("Button", text);
		public static bool Button(Rect position, Texture image, GUIStyle style = null) => Pressable("Button", image?.name);
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => Recorded.Add("Texture:" + image?.name);
	}

	public static class GUILayout
	{
		/// <summary>
		/// These layout calls draw and reserve nothing, and the options below ignore their sizes,
		/// unlike Unity, which lays controls out by them.
		/// </summary>
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static GUILayoutOption ExpandHeight(bool expand) => new GUILayoutOption();
		public static GUILayoutOption Width(float width) => new GUILayoutOption();
		public static GUILayoutOption Height(float height) => new GUILayoutOption();
		public static bool Button(string text, params GUILayoutOption[] options) => GUI.Pressable("Button", text);
		public static void Box(string text, params GUILayoutOption[] options) => GUI.Recorded.Add("Box:" + text);
		public static void Box(Texture image, params GUILayoutOption[] options) => GUI.Recorded.Add("Box:" + image?.name);
		public static string TextArea(string text, params GUILayoutOption[] options) => GUI.TextControl("TextArea", text);
	}
}
