// Stand-in for the Unity engine (UnityEngine): AnimationClip, an animation known by its name and length in seconds.
namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length;

		public AnimationClip() { }
	}
}
