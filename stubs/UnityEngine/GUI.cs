// Stand-in for the Unity engine (UnityEngine): GUI (immediate mode); draws nothing, records each control for the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUI
	{
		internal static List<GUIControl> controls = new List<GUIControl>();
		internal static readonly List<string> queuedClicks = new List<string>();
		static readonly List<string> clicks = new List<string>();
		static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		static Vector2 offset;
		static GUISkin currentSkin;

		// The tint of the controls that follow (nothing is drawn).
		public static Color color = Color.white;

		public static GUISkin skin
		{
			get
			{
				if (currentSkin == null)
					currentSkin = new GUISkin();
				return currentSkin;
			}
			set { currentSkin = value; }
		}

		public static void Label(Rect position, string text) { Record("Label", position, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text); }
		public static void Box(Rect position, string text) { Record("Box", position, text); }
		public static bool Button(Rect position, string text) { return Button(position, text, null); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("Button", position, text);
			return TakeClick(text);
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			Record("Toggle", position, text);
			return TakeClick(text) ? !value : value;
		}

		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", position, TextureName(image)); }

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			Record("DrawTexture", position, TextureName(image));
		}

		// Controls inside are placed at position, moved by the scroll position; the content that
		// can be scrolled to is recorded as "ScrollContent".
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			Record("ScrollView", position, "");
			offsets.Push(offset);
			offset = new Vector2(offset.x + position.x + viewRect.x - scrollPosition.x, offset.y + position.y + viewRect.y - scrollPosition.y);
			Record("ScrollContent", new Rect(0, 0, viewRect.width, viewRect.height), "");
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			if (offsets.Count > 0)
				offset = offsets.Pop();
		}

		internal static string TextureName(Texture image) { return image != null ? image.name : ""; }

		internal static void Record(string kind, Rect rect, string text)
		{
			rect.x += offset.x;
			rect.y += offset.y;
			controls.Add(new GUIControl { kind = kind, rect = rect, text = text ?? "" });
		}

		// True once for a control whose click the host queued before this pass.
		internal static bool TakeClick(string text)
		{
			return clicks.Remove(text ?? "");
		}

		// The engine calls these around each frame's OnGUI calls.
		internal static void BeginPass()
		{
			controls = new List<GUIControl>();
			clicks.Clear();
			clicks.AddRange(queuedClicks);
			queuedClicks.Clear();
			offsets.Clear();
			offset = Vector2.zero;
			GUILayout.BeginPass();
		}

		internal static void EndPass()
		{
			clicks.Clear();
		}

		internal static void ResetState()
		{
			controls = new List<GUIControl>();
			queuedClicks.Clear();
			clicks.Clear();
			offsets.Clear();
			offset = Vector2.zero;
			currentSkin = null;
			color = Color.white;
			GUIUtility.hotControl = 0;
		}
	}
}
