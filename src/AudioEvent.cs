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
		throw new System.NotImplementedException();
	}

	public static string GetString(AudioEventType type)
	{
		throw new System.NotImplementedException();
	}

	public void LoadAudio()
	{
		throw new System.NotImplementedException();
	}
}
