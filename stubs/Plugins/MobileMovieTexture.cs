// Stand-in for Mobile Movie Texture (MMT.MobileMovieTexture): holds the playing state; decodes no video.
using UnityEngine;

namespace MMT
{
	public class MobileMovieTexture : MonoBehaviour
	{
		// -1 loops forever, 0 plays once.
		public int LoopCount { get; set; }

		public bool IsPlaying { get; private set; }

		public void Play()
		{
			IsPlaying = true;
		}
	}
}
