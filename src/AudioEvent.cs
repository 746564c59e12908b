using UnityEngine;

/// <summary>One commentary message: its clip, type, priority and timing.</summary>
[System.Serializable]
public class AudioEvent
{
	public enum AudioEventType
	{
		BeforeRace,
		StartingRace,
		AfterStartingRace,
		Distance25,
		Distance50,
		Distance75,
		Distance99,
		AfterCrossing,
		Blend,
		General,
		Specific,
		Boost,
		Overtaking,
		Timer,
		Lap,
		Checkpoint
	}

	public string key;
	public string filename;
	public AudioClip aClip;
	public AudioEventType type;
	public int priority;
	public float expireTime;
	public float playLength;
	public float[] blendIntervals;

	public AudioEvent()
	{
	}

	public AudioEvent(AudioEvent other)
	{
		key = other.key;
		filename = other.filename;
		aClip = other.aClip;
		type = other.type;
		priority = other.priority;
		expireTime = other.expireTime;
		playLength = other.playLength;
		blendIntervals = other.blendIntervals;
	}

	public static string GetString(AudioEventType type)
	{
		return type.ToString();
	}

	/// <summary>Loads the clip named by filename from Resources; its length becomes the play length.</summary>
	public void LoadAudio()
	{
		aClip = (AudioClip)Resources.Load(filename, typeof(AudioClip));
		if (aClip != null)
		{
			playLength = aClip.length;
		}
	}
}
