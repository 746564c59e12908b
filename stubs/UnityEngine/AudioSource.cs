// Stand-in for the Unity engine (UnityEngine): AudioSource; plays nothing, but is playing for the clip's length in game time.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;

		bool playing;
		float startTime;
		float endTime;
		float oneShotEnd = -1f;

		// Also true in the frame Play was called, as game time has not moved yet.
		public bool isPlaying
		{
			get
			{
				float now = Time.time;
				if (now < oneShotEnd)
					return true;
				return playing && (loop || now <= startTime || now < endTime);
			}
		}

		public void Play()
		{
			if (clip == null)
				return;
			playing = true;
			startTime = Time.time;
			endTime = startTime + clip.length;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
				oneShotEnd = Mathf.Max(oneShotEnd, Time.time + clip.length);
		}

		public void Stop()
		{
			playing = false;
			oneShotEnd = -1f;
		}
	}
}
