// Stand-in for the Unity engine (UnityEngine): Animation (legacy), states by name playing in game time; nothing is posed.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour
	{
		// The default clip and the clips the object has, as a scene or prefab sets them.
		public AnimationClip clip;
		public AnimationClip[] animations = new AnimationClip[0];

		List<AnimationState> states = new List<AnimationState>();
		bool statesMade;

		List<AnimationState> States
		{
			get
			{
				if (!statesMade)
				{
					statesMade = true;
					if (clip != null)
						AddClip(clip, clip.name);
					if (animations != null)
						foreach (AnimationClip c in animations)
							if (c != null)
								AddClip(c, c.name);
				}
				return states;
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in States)
					if (s.name == name)
						return s;
				return null;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			if (this[newName] != null)
				return;
			AnimationState s = new AnimationState();
			s.animClip = clip;
			s.stateName = newName;
			States.Add(s);
		}

		public int GetClipCount() { return States.Count; }

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.playing;
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		// Starts the state from its current time (a stopped state is at 0).
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null)
				return false;
			foreach (AnimationState other in States)
				if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer))
				{
					other.playing = false;
					other.time = 0f;
				}
			s.playing = true;
			return true;
		}

		// No blending: the same as Play.
		public void CrossFade(string animation) { Play(animation, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

		public void SyncLayer(int layer) { }

		void Update()
		{
			foreach (AnimationState s in States)
				s.Advance(Time.deltaTime);
		}
	}
}
