// Stand-in for the Unity engine (UnityEngine): Input, keys, mouse, touches and axes as the host set them.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		// What the host holds now; copied into the frame's state when a frame starts.
		internal static readonly HashSet<KeyCode> hostKeys = new HashSet<KeyCode>();
		internal static bool hostMouse;
		internal static Vector3 hostMousePosition;
		internal static Touch[] hostTouches = new Touch[0];
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
		static bool mouse, lastMouse;
		static Vector3 mousePos;
		static Touch[] frameTouches = new Touch[0];

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }

		// Only the left button (0) can be held.
		public static bool GetMouseButton(int button) { return button == 0 && mouse; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse && !lastMouse; }

		public static Vector3 mousePosition { get { return mousePos; } }

		public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }
		public static int touchCount { get { return frameTouches.Length; } }

		public static float GetAxis(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		// Called by the engine at the start of each frame.
		internal static void NextFrame()
		{
			lastKeys = keys;
			keys = new HashSet<KeyCode>(hostKeys);
			lastMouse = mouse;
			mouse = hostMouse;
			mousePos = hostMousePosition;
			Touch[] now = (Touch[])hostTouches.Clone();
			for (int i = 0; i < now.Length; i++)
				foreach (Touch before in frameTouches)
					if (before.fingerId == now[i].fingerId)
						now[i].delta = now[i].position - before.position;
			frameTouches = now;
		}

		internal static void ResetState()
		{
			hostKeys.Clear();
			hostMouse = false;
			hostMousePosition = Vector3.zero;
			hostTouches = new Touch[0];
			axes.Clear();
			keys = new HashSet<KeyCode>();
			lastKeys = new HashSet<KeyCode>();
			mouse = lastMouse = false;
			mousePos = Vector3.zero;
			frameTouches = new Touch[0];
			Screen.SetResolution(1024, 768, false);
		}
	}
}
