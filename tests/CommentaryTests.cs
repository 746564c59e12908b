using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Race commentary from the message lists in src/Resources (linking phrases 1 s, others 2 s).
/// </summary>
public class CommentaryTests : GameTest
{
	// The manager as the race scene holds it (Unity's serializer gives its event fields blank
	// events), started, then two messages queued as the race's scripts queue them.
	CommentaryManager Commentary(AudioEvent.AudioEventType first, AudioEvent.AudioEventType second)
	{
		GameObject obj = new GameObject("CommentaryManager");
		obj.active = false;
		obj.AddComponent<AudioSource>();
		CommentaryManager commentary = obj.AddComponent<CommentaryManager>();
		commentary.currentEvent = new AudioEvent();
		commentary.lastEvent = new AudioEvent();
		obj.active = true;
		Host.Frame();
		commentary.AddRandomEventOfType(first);
		commentary.AddRandomEventOfType(second);
		return commentary;
	}

	// The played messages in the history file, as "Type - key".
	List<string> History()
	{
		List<string> played = new List<string>();
		foreach (string line in File.ReadAllLines(Path.Combine(dataPath, "CommentaryHistory.txt")))
			if (line.EndsWith(".ogg"))
				played.Add(line.Substring(line.IndexOf(": ") + 2).Replace(".ogg", ""));
		return played;
	}

	[Fact]
	public void MessagesFromTwoListsPlayByPriorityWithALinkingPhraseBetween()
	{
		CommentaryManager commentary = Commentary(AudioEvent.AudioEventType.Distance50, AudioEvent.AudioEventType.Lap);
		Host.Run(12f);

		Assert.Equal(new[] { "Blend - blend2", "Lap - lap2", "Blend - blend1", "Distance50 - distance502", "General - general2" }, History());
		Assert.Equal("general2", commentary.audio.clip.name);
		Assert.True(commentary.audio.isPlaying);
	}

	[Fact]
	public void AnExpiredMessageIsDroppedAndTheLastClipIsNotRepeated()
	{
		CommentaryManager commentary = Commentary(AudioEvent.AudioEventType.Lap, AudioEvent.AudioEventType.Boost);
		Host.Run(7.5f);
		Assert.Equal(new[] { "Blend - blend2", "Lap - lap2", "General - general2" }, History());

		commentary.AddRandomEventOfType(AudioEvent.AudioEventType.StartingRace);
		Host.Run(5f);
		commentary.AddEventWithKey("startingRace2", AudioEvent.AudioEventType.StartingRace);
		Host.Run(3.5f);
		Assert.Equal(new[] { "Blend - blend2", "Lap - lap2", "General - general2", "StartingRace - startingRace2",
			"Blend - blend1", "StartingRace - startingRace1" }, History());
	}
}
