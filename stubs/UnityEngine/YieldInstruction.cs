// Stand-in for the Unity engine (UnityEngine): YieldInstruction and the waits a coroutine yields (WaitForSeconds, WaitForEndOfFrame).
namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	// Scaled game time.
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Resumes after the frame's OnGUI pass.
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
