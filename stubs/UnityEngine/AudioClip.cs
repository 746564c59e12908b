// Stand-in for the Unity engine (UnityEngine): AudioClip, a sound known by its name and length in seconds.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length;

		public AudioClip() { }
	}
}
