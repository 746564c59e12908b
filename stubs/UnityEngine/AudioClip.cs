// Stand-in for the Unity engine (UnityEngine): AudioClip, a sound known by its name and length in seconds.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length;

		// Made by new, no sound stands behind it: Unity's null check finds it null, as a destroyed object.
		public AudioClip() { destroyed = true; }

		internal AudioClip(float length) { this.length = length; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip((float)lengthSamples / frequency) { name = name };
		}
	}
}
