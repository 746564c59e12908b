// Stand-in for the Unity engine (UnityEngine): Time, the game clock the host advances frame by frame.
namespace UnityEngine
{
	public sealed class Time
	{
		public static float time { get { return (float)clock; } }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float realtimeSinceStartup { get { return (float)realClock; } }
		// Summed in double, so frame steps add up without float drift.
		internal static double clock, realClock;
		public static float timeScale { get; set; } = 1f;
		internal static int frameCount;
	}
}
