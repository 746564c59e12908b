// Stand-in for the Unity engine (UnityEngine): AnimationState, one clip's playback in an Animation (time moves by speed).
using System;

namespace UnityEngine
{
	[Serializable]
	public sealed class AnimationState
	{
		internal AnimationClip animClip;
		internal string stateName;
		internal bool playing;

		public float time;
		public float speed = 1f;
		public int layer;
		public WrapMode wrapMode = WrapMode.Default;

		public string name { get { return stateName; } }
		public AnimationClip clip { get { return animClip; } }
		public float length { get { return animClip != null ? animClip.length : 0f; } }
		public bool enabled { get { return playing; } set { playing = value; } }

		// Once stops and rewinds at the end; Loop wraps; PingPong turns; Default and ClampForever hold the end and go on playing.
		internal void Advance(float deltaTime)
		{
			if (!playing)
				return;
			time += deltaTime * speed;
			float len = length;
			if (wrapMode == WrapMode.Loop && len > 0f)
				time = Mathf.Repeat(time, len);
			else if (wrapMode == WrapMode.PingPong && len > 0f)
			{
				if (time > len || time < 0f)
				{
					speed = -speed;
					time = Mathf.Clamp(time < 0f ? -time : 2f * len - time, 0f, len);
				}
			}
			else if (wrapMode == WrapMode.Once && (time > len || time < 0f))
			{
				playing = false;
				time = 0f;
			}
			else
				time = Mathf.Clamp(time, 0f, len);
		}
	}
}
