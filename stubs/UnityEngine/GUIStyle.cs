// Stand-in for the Unity engine (UnityEngine): GUIStyle, with fixed plain text metrics (8 px a character, 16 px a line).
using System;

namespace UnityEngine
{
	[Serializable]
	public sealed class GUIStyle
	{
		internal const float CharWidth = 8f;
		internal const float LineHeight = 16f;

		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public float fixedWidth;
		public float fixedHeight;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = new GUIStyleState();
			normal.textColor = other.normal.textColor;
			alignment = other.alignment;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
		}

		// Width of the longest line, height of all lines.
		internal static Vector2 TextSize(string text)
		{
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines)
				longest = Math.Max(longest, l.Length);
			return new Vector2(longest * CharWidth, lines.Length * LineHeight);
		}

		public Vector2 CalcSize(GUIContent content)
		{
			Vector2 s = TextSize(content.text);
			if (fixedWidth > 0f)
				s.x = fixedWidth;
			if (fixedHeight > 0f)
				s.y = fixedHeight;
			return s;
		}

		// Lines wrap where a line of the given width is full.
		public float CalcHeight(GUIContent content, float width)
		{
			if (fixedHeight > 0f)
				return fixedHeight;
			int perLine = Math.Max(1, (int)(width / CharWidth));
			int count = 0;
			foreach (string l in (content.text ?? "").Split('\n'))
				count += Math.Max(1, (l.Length + perLine - 1) / perLine);
			return count * LineHeight;
		}
	}
}
