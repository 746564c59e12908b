// Stand-in for the Unity engine (UnityEngine): QualitySettings, kept as state.
namespace UnityEngine
{
	public sealed class QualitySettings : Object
	{
		public static float lodBias { get; set; } = 1f;
	}
}
