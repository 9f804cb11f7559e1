// Stand-in for Unity's immediate-mode GUILayout (engine not available): labels and buttons are written to a per-frame text list; presses and typed text come from hooks.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption { }

	public static class GUILayout
	{
		/// Not Unity API: the texts of this frame's labels and buttons, in drawing order.
		public static readonly List<string> Frame = new List<string>();
		static readonly HashSet<string> s_press_next = new HashSet<string>(), s_press = new HashSet<string>();
		static readonly Dictionary<int, string> s_text_next = new Dictionary<int, string>(), s_text = new Dictionary<int, string>();
		static int s_text_index;

		/// Not Unity API: the next frame's Button with this text returns true.
		public static void PressButton(string text) => s_press_next.Add(text);
		/// Not Unity API: the next frame's index-th TextField returns this value.
		public static void SetTextField(int index, string value) => s_text_next[index] = value;

		internal static void BeginFrame()
		{
			Frame.Clear();
			s_press.Clear(); s_press.UnionWith(s_press_next); s_press_next.Clear();
			s_text.Clear(); foreach (var p in s_text_next) s_text[p.Key] = p.Value; s_text_next.Clear();
			s_text_index = 0;
		}
		internal static void Reset() { s_press_next.Clear(); s_text_next.Clear(); BeginFrame(); }

		public static void Label(string text, params GUILayoutOption[] options) => Frame.Add(text);
		public static bool Button(string text, params GUILayoutOption[] options)
		{
			Frame.Add(text);
			return s_press.Remove(text);
		}
		public static string TextField(string text, params GUILayoutOption[] options) => s_text.TryGetValue(s_text_index++, out var v) ? v : text;

		public static void Space(float pixels) { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) => scrollPosition;
		public static void EndScrollView() { }
		public static GUILayoutOption Width(float width) => new GUILayoutOption();
		public static GUILayoutOption Height(float height) => new GUILayoutOption();
	}
}
