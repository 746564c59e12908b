// Stand-in for the Unity engine (UnityEngine): the host's input and GUI calls (not Unity API; for tests and the example).
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Host
	{
		// Controls drawn in the last OnGUI pass.
		public static List<GUIControl> Controls { get { return GUI.controls; } }

		// The button or toggle with this text returns true in the next OnGUI pass.
		public static void Click(string text)
		{
			GUI.queuedClicks.Add(text);
		}

		public static void SetKey(KeyCode key, bool held)
		{
			if (held)
				Input.hostKeys.Add(key);
			else
				Input.hostKeys.Remove(key);
		}

		public static void SetMouse(Vector3 position, bool held)
		{
			Input.hostMousePosition = position;
			Input.hostMouse = held;
		}

		public static void SetTouches(params Touch[] touches)
		{
			Input.hostTouches = touches ?? new Touch[0];
		}

		public static void SetAxis(string name, float value)
		{
			Input.axes[name] = value;
		}
	}

	// One control made in an OnGUI pass.
	public class GUIControl
	{
		public string kind;
		public Rect rect;
		public string text;

		public override string ToString() { return kind + " \"" + text + "\" " + rect; }
	}
}
