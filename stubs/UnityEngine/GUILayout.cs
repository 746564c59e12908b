// Stand-in for the Unity engine (UnityEngine): GUILayout; places controls in rows and columns and records them through GUI.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUILayout
	{
		class Group
		{
			public bool horizontal;
			public float x, y, w, h;
		}

		static readonly Stack<Group> groups = new Stack<Group>();

		internal static void BeginPass()
		{
			groups.Clear();
			groups.Push(new Group());
		}

		static Group Top
		{
			get
			{
				if (groups.Count == 0)
					BeginPass();
				return groups.Peek();
			}
		}

		// The rect of the next item of that size; the group grows by it.
		static Rect Place(float w, float h)
		{
			Group g = Top;
			Rect r = g.horizontal ? new Rect(g.x + g.w, g.y, w, h) : new Rect(g.x, g.y + g.h, w, h);
			if (g.horizontal)
			{
				g.w += w;
				g.h = Mathf.Max(g.h, h);
			}
			else
			{
				g.h += h;
				g.w = Mathf.Max(g.w, w);
			}
			return r;
		}

		static Rect PlaceText(string text, GUILayoutOption[] options)
		{
			Vector2 size = GUIStyle.TextSize(text);
			return Place(Width(options, size.x), size.y);
		}

		static float Width(GUILayoutOption[] options, float fallback)
		{
			if (options != null)
				foreach (GUILayoutOption o in options)
					if (o != null)
						return o.width;
			return fallback;
		}

		static void Begin(bool horizontal)
		{
			Group g = Top;
			Group n = new Group();
			n.horizontal = horizontal;
			n.x = g.horizontal ? g.x + g.w : g.x;
			n.y = g.horizontal ? g.y : g.y + g.h;
			groups.Push(n);
		}

		static void End()
		{
			if (groups.Count < 2)
				return;
			Group n = groups.Pop();
			Place(n.w, n.h);
		}

		/// <summary>
		/// These group calls ignore their options and style, unlike Unity, where options such as a
		/// width size the group.
		/// </summary>
		public static void BeginHorizontal(params GUILayoutOption[] options) { Begin(true); }
		public static void EndHorizontal() { End(); }
		public static void BeginVertical(params GUILayoutOption[] options) { Begin(false); }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { Begin(false); }
		public static void EndVertical() { End(); }

		public static void Space(float pixels)
		{
			Group g = Top;
			if (g.horizontal)
				g.w += pixels;
			else
				g.h += pixels;
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(width); }

		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUI.Record("Label", PlaceText(text, options), text);
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			GUI.Record("Button", PlaceText(text, options), text);
			return GUI.TakeClick(text);
		}

		public static bool Button(Texture image, params GUILayoutOption[] options)
		{
			string text = GUI.TextureName(image);
			float w = image != null ? image.width : 0f;
			float h = image != null && image.height > 0 ? image.height : GUIStyle.LineHeight;
			GUI.Record("Button", Place(Width(options, w), h), text);
			return GUI.TakeClick(text);
		}

		// A click on a toggle flips it.
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
		{
			return GUI.Toggle(PlaceText(text, options), value, text, null);
		}

		/// <summary>
		/// Nothing can be dragged and the value comes back unchanged, unlike Unity, where the
		/// returned value follows the user's drag.
		/// </summary>
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			GUI.Record("HorizontalSlider", Place(Width(options, 100f), GUIStyle.LineHeight), value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			return value;
		}
	}
}
