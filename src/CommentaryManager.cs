/*
 * Queues race commentary clips and plays them on this object's AudioSource, with one AudioEvent
 * list per race situation, each loaded from a Resources asset in Awake. Callers push events
 * through the Add methods, which all end in AddEvent; it keeps at most one queued event per type
 * and can start playback early when the current clip reaches a blend interval. While Play is in
 * effect, Update ticks about once a second. Each tick counts down every queued event's expireTime
 * and the current event's playLength, drops expired events, and advances through RemoveEvent and
 * playNextAudio. playNextAudio sorts by priority, plays the head, may insert a blending clip and
 * logs what it played, while an empty queue is refilled from the general messages.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;

public class CommentaryManager : MonoBehaviour
{
	
	public UILabelDynamic debugLabel;
	
	/// <summary>
	/// Head of audioQueue as last chosen by playNextAudio; it is null when the queue was empty at
	/// that point.
	/// </summary>
	public AudioEvent		currentEvent;
	[HideInInspector]
	public AudioEvent		lastEvent;
	/// <summary>
	/// Created fresh in Awake, so Inspector contents are replaced; after each playNextAudio sort,
	/// index 0 is the event playing.
	/// </summary>
	public List<AudioEvent>	audioQueue;
	
	[HideInInspector]
	public float			lastTime;
	
	/// <summary>
	/// Awake prefixes this with Application.dataPath, so the Inspector value should be a name
	/// relative to that folder.
	/// </summary>
	public string dumpFile = "CommentaryHistory.txt";
	public bool addRandomEventFlag = true;
	
	public string _____________________________________________________ = "_____________________________________________________";
	
	//DEFAULT AUDIO IS SPECIFIC
	
	public int				indexOfSpecificMessages;
	/// <summary>
	/// Like each list here, this is filled from its asset in Awake. The indexOf field above it is
	/// its round-robin cursor, which getNextAudioEventFromList advances before reading and wraps to
	/// 0 after the last element.
	/// </summary>
	[HideInInspector]
	public List<AudioEvent>	specificMessages;
	public string			specificMessagesFile = "specificMessages";
	
	public int				indexOfGeneralMessages;
	/// <summary>
	/// Used only by Update to refill an empty queue; AddRandomEventOfType and AddEventWithKey have
	/// no General case.
	/// </summary>
	[HideInInspector]
	public List<AudioEvent>	generalMessages;
	public string			generalMessagesFile = "generalMessages";
	
	public int				indexOfBlendingMessages;
	/// <summary>
	/// Callers never request these: playNextAudio appends one when lastEvent is not a blend clip
	/// and more than one event is queued.
	/// </summary>
	[HideInInspector]
	public List<AudioEvent>	blendingMessages;
	public string			blendingMessagesFile = "blendingMessages";
	
	public int				indexOfBeforeRaceMessages;
	[HideInInspector]
	public List<AudioEvent>	beforeRaceMessages;
	public string			beforeRaceMessagesFile = "beforeRaceMessages";
	
	public int				indexOfStartingRaceMessages;
	[HideInInspector]
	public List<AudioEvent>	startingRaceMessages;
	public string			startingRaceMessagesFile = "startingRaceMessages";
	
	public int				indexOfAfterStartingRaceMessages;
	[HideInInspector]
	public List<AudioEvent>	afterStartingRaceMessages;
	public string			afterStartingRaceMessagesFile = "afterStartingRaceMessages";
	
	public int				indexOfDistance25Messages;
	[HideInInspector]
	public List<AudioEvent>	distance25Messages;
	public string			distance25MessagesFile = "distance25Messages";
	
	public int				indexOfDistance50Messages;
	[HideInInspector]
	public List<AudioEvent>	distance50Messages;
	public string			distance50MessagesFile = "distance50Messages";
	
	public int				indexOfDistance75Messages;
	[HideInInspector]
	public List<AudioEvent>	distance75Messages;
	public string			distance75MessagesFile = "distance75Messages";
	
	public int				indexOfDistance99Messages;
	[HideInInspector]
	public List<AudioEvent>	distance99Messages;
	public string			distance99MessagesFile = "distance99Messages";
	
	public int				indexOfAfterCrossingMessages;
	[HideInInspector]
	public List<AudioEvent>	afterCrossingMessages;
	public string			afterCrossingMessagesFile = "afterCrossingMessages";
	
	public int				indexOfBoostMessages;
	[HideInInspector]
	public List<AudioEvent>	boostMessages;
	public string			boostMessagesFile = "boostMessages";
	
	public int				indexOfOvertakingMessages;
	[HideInInspector]
	public List<AudioEvent>	overtakingMessages;
	public string			overtakingMessagesFile = "overtakingMessages";
	
	public int				indexOfTimerMessages;
	[HideInInspector]
	public List<AudioEvent>	timerMessages;
	public string			timerMessagesFile = "timerMessages";
	
	public int				indexOfLapMessages;
	[HideInInspector]
	public List<AudioEvent>	lapMessages;
	public string			lapMessagesFile = "lapMessages";
	
	public int				indexOfCheckpointMessages;
	[HideInInspector]
	public List<AudioEvent>	checkpointMessages;
	public string			checkpointMessagesFile = "checkpointMessages";

	/// <summary>
	/// Gates AddEvent and Update; it stays false until Start calls Play, so events added earlier,
	/// such as from other Awake methods, are dropped.
	/// </summary>
	private bool shouldPlay = false;

	public void Stop()
	{
		shouldPlay = false;
	}

	public void Play()
	{
		shouldPlay = true;
	}

	void Awake()
	{
		dumpFile = Application.dataPath + "/" + dumpFile;
		
		File.AppendAllText(dumpFile, "\r\n-------------------------------------------------------------------------\r\n" + 
			Application.loadedLevelName +
			"\r\n-------------------------------------------------------------------------\r\n");
		
		audioQueue = new List<AudioEvent>();
		
		// A missing asset makes Resources.Load return null and leaves the list field unchanged;
		// each category below follows the same pattern.
		AudioEventsData specificAudioEventData = (AudioEventsData)Resources.Load(specificMessagesFile, typeof(AudioEventsData));
		if(specificAudioEventData)
		{
			specificMessages = specificAudioEventData.items;
		}
		
		AudioEventsData generalAudioEventData = (AudioEventsData)Resources.Load(generalMessagesFile, typeof(AudioEventsData));
		if(generalAudioEventData)
		{
			generalMessages = generalAudioEventData.items;
		}
		
		AudioEventsData blendingAudioEventData = (AudioEventsData)Resources.Load(blendingMessagesFile, typeof(AudioEventsData));
		if(blendingAudioEventData)
		{
			blendingMessages = blendingAudioEventData.items;
		}
		
		AudioEventsData beforeRaceAudioEventData = (AudioEventsData)Resources.Load(beforeRaceMessagesFile, typeof(AudioEventsData));
		if(beforeRaceAudioEventData)
		{
			beforeRaceMessages = beforeRaceAudioEventData.items;
		}
		
		AudioEventsData startingRaceAudioEventData = (AudioEventsData)Resources.Load(startingRaceMessagesFile, typeof(AudioEventsData));
		if(startingRaceAudioEventData)
		{
			startingRaceMessages = startingRaceAudioEventData.items;
		}
		
		AudioEventsData afterStartingRaceAudioEventData = (AudioEventsData)Resources.Load(afterStartingRaceMessagesFile, typeof(AudioEventsData));
		if(afterStartingRaceAudioEventData)
		{
			afterStartingRaceMessages = afterStartingRaceAudioEventData.items;
		}
		
		AudioEventsData distance25AudioEventData = (AudioEventsData)Resources.Load(distance25MessagesFile, typeof(AudioEventsData));
		if(distance25AudioEventData)
		{
			distance25Messages = distance25AudioEventData.items;
		}
		
		AudioEventsData distance50AudioEventData = (AudioEventsData)Resources.Load(distance50MessagesFile, typeof(AudioEventsData));
		if(distance50AudioEventData)
		{
			distance50Messages = distance50AudioEventData.items;
		}
		
		AudioEventsData distance75AudioEventData = (AudioEventsData)Resources.Load(distance75MessagesFile, typeof(AudioEventsData));
		if(distance75AudioEventData)
		{
			distance75Messages = distance75AudioEventData.items;
		}
		
		AudioEventsData distance99AudioEventData = (AudioEventsData)Resources.Load(distance99MessagesFile, typeof(AudioEventsData));
		if(distance99AudioEventData)
		{
			distance99Messages = distance99AudioEventData.items;
		}
		
		AudioEventsData afterCrossingAudioEventData = (AudioEventsData)Resources.Load(afterCrossingMessagesFile, typeof(AudioEventsData));
		if(afterCrossingAudioEventData)
		{
			afterCrossingMessages = afterCrossingAudioEventData.items;
		}
		
		AudioEventsData boostAudioEventData = (AudioEventsData)Resources.Load(boostMessagesFile, typeof(AudioEventsData));
		if(boostAudioEventData)
		{
			boostMessages = boostAudioEventData.items;
		}
		
		AudioEventsData overtakingAudioEventData = (AudioEventsData)Resources.Load(overtakingMessagesFile, typeof(AudioEventsData));
		if(overtakingAudioEventData)
		{
			overtakingMessages = overtakingAudioEventData.items;
		}
		
		AudioEventsData timerAudioEventData = (AudioEventsData)Resources.Load(timerMessagesFile, typeof(AudioEventsData));
		if(timerAudioEventData)
		{
			timerMessages = timerAudioEventData.items;
		}
		
		AudioEventsData lapAudioEventData = (AudioEventsData)Resources.Load(lapMessagesFile, typeof(AudioEventsData));
		if(lapAudioEventData)
		{
			lapMessages = lapAudioEventData.items;
		}
		
		AudioEventsData checkpointAudioEventData = (AudioEventsData)Resources.Load(checkpointMessagesFile, typeof(AudioEventsData));
		if(checkpointAudioEventData)
		{
			checkpointMessages = checkpointAudioEventData.items;
		}
	}
	
	void Start()
	{
		Play();
	}
	
	/// <summary>
	/// Types with no case below, such as General and Blend, leave list null, so
	/// getNextAudioEventFromList returns null and AddEvent ignores it.
	/// </summary>
	public void AddRandomEventOfType(AudioEvent.AudioEventType eType)
	{
		Debug.Log("AddRandomEventOfType: " + AudioEvent.GetString(eType));
		
		List<AudioEvent> list = null;
		AudioEvent e;
		
		switch(eType)
		{
		case(AudioEvent.AudioEventType.BeforeRace):
			list = beforeRaceMessages;
			break;
		case(AudioEvent.AudioEventType.StartingRace):
			list = startingRaceMessages;
			break;
		case(AudioEvent.AudioEventType.AfterStartingRace):
			list = afterStartingRaceMessages;
			break;
		case(AudioEvent.AudioEventType.Distance25):
			list = distance25Messages;
			break;
		case(AudioEvent.AudioEventType.Distance50):
			list = distance50Messages;
			break;
		case(AudioEvent.AudioEventType.Distance75):
			list = distance75Messages;
			break;
		case(AudioEvent.AudioEventType.Distance99):
			list = distance99Messages;
			break;
		case(AudioEvent.AudioEventType.AfterCrossing):
			list = afterCrossingMessages;
			break;
		case(AudioEvent.AudioEventType.Boost):
			list = boostMessages;
			break;
		case(AudioEvent.AudioEventType.Overtaking):
			list = overtakingMessages;
			break;
		case(AudioEvent.AudioEventType.Specific):
			list = specificMessages;
			break;
		case(AudioEvent.AudioEventType.Timer):
			list = timerMessages;
			break;
		case(AudioEvent.AudioEventType.Lap):
			list = lapMessages;
			break;
		case(AudioEvent.AudioEventType.Checkpoint):
			list = checkpointMessages;
			break;
		}
		
		// The type's cursor advances even if AddEvent then drops the event as a duplicate type or
		// because playing is off.
		e = getNextAudioEventFromList(list, eType);
		
		AddEvent(e);
	}
	
	/// <summary>
	/// Queues the first event in eType's list whose key equals eKey, bypassing the round-robin
	/// cursor; no match adds nothing. The list for eType must be non-null, since the loop does not
	/// check it.
	/// </summary>
	public void AddEventWithKey(string eKey, AudioEvent.AudioEventType eType)
	{
		List<AudioEvent> list = null;
		
		switch(eType)
		{
		case(AudioEvent.AudioEventType.BeforeRace):
			list = beforeRaceMessages;
			break;
		case(AudioEvent.AudioEventType.StartingRace):
			list = startingRaceMessages;
			break;
		case(AudioEvent.AudioEventType.AfterStartingRace):
			list = afterStartingRaceMessages;
			break;
		case(AudioEvent.AudioEventType.Distance25):
			list = distance25Messages;
			break;
		case(AudioEvent.AudioEventType.Distance50):
			list = distance50Messages;
			break;
		case(AudioEvent.AudioEventType.Distance75):
			list = distance75Messages;
			break;
		case(AudioEvent.AudioEventType.Distance99):
			list = distance99Messages;
			break;
		case(AudioEvent.AudioEventType.AfterCrossing):
			list = afterCrossingMessages;
			break;
		case(AudioEvent.AudioEventType.Boost):
			list = boostMessages;
			break;
		case(AudioEvent.AudioEventType.Overtaking):
			list = overtakingMessages;
			break;
		case(AudioEvent.AudioEventType.Specific):
			list = specificMessages;
			break;
		case(AudioEvent.AudioEventType.Timer):
			list = timerMessages;
			break;
		case(AudioEvent.AudioEventType.Lap):
			list = lapMessages;
			break;
		case(AudioEvent.AudioEventType.Checkpoint):
			list = checkpointMessages;
			break;
		}
		
		foreach(AudioEvent c in list)
		{
			if(c.key == eKey)
			{
				AddEvent(c);
				break;
			}
		}
	}
	
	/// <summary>
	/// Null input or a stopped manager has no effect. Otherwise a new AudioEvent built from e is
	/// appended unless its type is already queued, and playback advances at once only inside a
	/// blend window.
	/// </summary>
	public void AddEvent(AudioEvent e)
	{
		if(e == null || !shouldPlay)
			return;
		
		//
		// Is there a message of the same type that hasn't played yet?
		// yes? no point adding this one to since it shares the same expiry time and values...
		//
		bool shouldAdd = true;
		foreach(AudioEvent ae in audioQueue)
		{
			if(ae.type == e.type)
			{
				shouldAdd = false;
				break;
			}
		}

		//
		//	is the current Event about to end within our blending interval? so that we can play the next one?
		//
		bool shouldBlend = false;
		// With no current clip there is nothing to blend from, so a new event waits for Update's
		// next tick to start.
		if(currentEvent != null && currentEvent.aClip != null)
		{
			foreach(float bi in currentEvent.blendIntervals)
			{
				//
				//	this is the length of audio that will have been played by the time we are supposed to blend...
				//
				float playedLength = 0;
				
				// A playLength of zero or more becomes playedLength; a negative one leaves 0,
				// making the remaining value the whole clip length.
				if(currentEvent.playLength >= playedLength)
				{
					playedLength = currentEvent.playLength;
				}
				// Example: a 10 s clip with playLength 4 gives 6; a blend interval of 6 accepts
				// 5.65 to 6.35, so shouldBlend is set. Any one matching interval is enough.
				float audioPlayLengthByBlendingTime = currentEvent.aClip.length - playedLength;
				
				//
				// this should be within blendingint + 2 x the UpdateInterval (which is 1 second currently...)
				// So, we set it to be +/- 0.35 for a total of 0.7 sec
				//
				if(audioPlayLengthByBlendingTime > bi - 0.35f && audioPlayLengthByBlendingTime < bi + 0.35f )
				{
					shouldBlend = true;
				}
			}
		}
		
		if(shouldAdd)
		{
			AudioEvent newEvent = new AudioEvent(e);
			
			audioQueue.Add(newEvent);
			if(shouldBlend)
			{
				playNextAudio();
			}
		}
	}
	
	/// <summary>
	/// Even when e is not queued, including null, this still re-sorts and plays the head; Update
	/// relies on that to start playback when currentEvent is null.
	/// </summary>
	public void RemoveEvent(AudioEvent e)
	{
		audioQueue.Remove(e);
		
		playNextAudio();
	}
	
	public void AddRandomEvent()
	{
		AudioEvent e = getNextAudioEventFromList(specificMessages, AudioEvent.AudioEventType.Specific);
		AddEvent(e);
	}
	
	/// <summary>
	/// Called from AddEvent inside a blend window, and from RemoveEvent after the current event
	/// ends or is removed.
	/// </summary>
	void playNextAudio()
	{
		if(blendingMessages != null && blendingMessages.Count > 0)
		{
			bool found = false;
			// Matches lastEvent by key against every blending message; a blend clip is added only
			// when the last played clip was not one of them.
			foreach(AudioEvent e in blendingMessages)
			{
				if(lastEvent != null && e.key == lastEvent.key)
				{
					found =  true;
					break;
				}
			}
			
			if(!found && audioQueue.Count > 1)
			{
				AudioEvent e = new AudioEvent(getNextAudioEventFromList(blendingMessages, AudioEvent.AudioEventType.Blend));
				audioQueue.Add(e);
			}
		}
		
		// Ascending priority: priorities 3, 1 and 2 sort to 1, 2, 3, so the priority-1 event
		// plays. List.Sort is unstable, so equal priorities may swap.
		audioQueue.Sort( delegate ( AudioEvent x, AudioEvent y )
		{
			return x.priority.CompareTo( y.priority );
		} );


		if(audioQueue.Count > 0)
		{
			currentEvent = audioQueue[0];
		}
		else
		{
			currentEvent = null;
		}
		
		if(currentEvent == null)
			return;
		
		
		if(addRandomEventFlag == true)
		{	// This code adds a random message if the type == the last one played, thereby avoiding consequative messages.
			// We clearly want to avoid repetition...
			
			if(currentEvent.filename == lastEvent.filename)
			{
				// RemoveEvent moves currentEvent on, so the repeat's type is kept first.
				AudioEvent repeated = currentEvent;
				// The recursive call plays the next head, and the replacement of the same type
				// queued afterwards waits for a later playNextAudio.
				RemoveEvent(repeated);
				AddRandomEventOfType(repeated.type);
				return;
			}
		}
		
		
		
		// Clips load lazily on first play; if aClip stays null the event still becomes current and
		// lastEvent, and it is logged even though nothing sounds.
		if(currentEvent.aClip == null)
		{
			currentEvent.LoadAudio();
		}
		
		audio.clip = currentEvent.aClip;
		audio.loop = false;
		
		if(audio.clip != null)
		{
			audio.Play();
		}
		
		dumpToFile(currentEvent);
		
		lastEvent = currentEvent;
	}
	
	/// <summary>
	/// Appends a time stamp, type name and key with .ogg to the history file. The path is logged
	/// only when Manager.Instance exists and its Release flag is false.
	/// </summary>
	void dumpToFile(AudioEvent anEvent)
	{
		string appendStr;
		
		appendStr = System.DateTime.Now.ToString() + ": " +
					AudioEvent.GetString(anEvent.type) +  " - " +
					anEvent.key + ".ogg\r\n";
		
		File.AppendAllText(dumpFile, appendStr);
		
		if(Manager.Instance != null && Manager.Instance.Release == false)
		{
			Debug.Log("dumpFile: " + dumpFile);
		}
	}
	
	/// <summary>
	/// Random.Range with int arguments excludes the maximum, so the index lies in 0 to Count-1;
	/// null or empty lists give null.
	/// </summary>
	AudioEvent getRandomAudioEventFromList(List<AudioEvent> l)
	{
		if(l == null || l.Count == 0)
			return null;
		
		return l[UnityEngine.Random.Range(0, l.Count)];
	}
	
	/// <summary>
	/// The type's cursor advances before it is read: with three elements and the cursor at 0,
	/// successive calls return elements 1, 2, 0, 1. Null or empty l returns null without moving any
	/// cursor.
	/// </summary>
	AudioEvent getNextAudioEventFromList(List<AudioEvent> l, AudioEvent.AudioEventType t)
	{
		if(l == null || l.Count == 0)
		{
			return null;
		}
		
		// A type with no case below keeps index 0 and always gets the first element.
		int index = 0;
		
		switch(t)
		{
		case(AudioEvent.AudioEventType.BeforeRace):
			// The bound comes from the named field rather than l, and every caller in this class
			// passes the matching list. A cursor set beyond the list's end resets to 0 on the
			// first call.
			if(indexOfBeforeRaceMessages < beforeRaceMessages.Count - 1)
			{
				indexOfBeforeRaceMessages++;
			}
			else
			{
				indexOfBeforeRaceMessages = 0;
			}
			index = indexOfBeforeRaceMessages;
			break;
		case(AudioEvent.AudioEventType.StartingRace):
			if(indexOfStartingRaceMessages < startingRaceMessages.Count - 1)
			{
				indexOfStartingRaceMessages++;
			}
			else
			{
				indexOfStartingRaceMessages = 0;
			}
			index = indexOfStartingRaceMessages;
			break;
		case(AudioEvent.AudioEventType.AfterStartingRace):
			if(indexOfAfterStartingRaceMessages < afterStartingRaceMessages.Count - 1)
			{
				indexOfAfterStartingRaceMessages++;
			}
			else
			{
				indexOfAfterStartingRaceMessages = 0;
			}
			index = indexOfAfterStartingRaceMessages;
			break;
		case(AudioEvent.AudioEventType.Distance25):
			if(indexOfDistance25Messages < distance25Messages.Count - 1)
			{
				indexOfDistance25Messages++;
			}
			else
			{
				indexOfDistance25Messages = 0;
			}
			index = indexOfDistance25Messages;
			break;
		case(AudioEvent.AudioEventType.Distance50):
			if(indexOfDistance50Messages < distance50Messages.Count - 1)
			{
				indexOfDistance50Messages++;
			}
			else
			{
				indexOfDistance50Messages = 0;
			}
			index = indexOfDistance50Messages;
			break;
		case(AudioEvent.AudioEventType.Distance75):
			if(indexOfDistance75Messages < distance75Messages.Count - 1)
			{
				indexOfDistance75Messages++;
			}
			else
			{
				indexOfDistance75Messages = 0;
			}
			index = indexOfDistance75Messages;
			break;
		case(AudioEvent.AudioEventType.Distance99):
			if(indexOfDistance99Messages < distance99Messages.Count - 1)
			{
				indexOfDistance99Messages++;
			}
			else
			{
				indexOfDistance99Messages = 0;
			}
			index = indexOfDistance99Messages;
			break;
		case(AudioEvent.AudioEventType.AfterCrossing):
			if(indexOfAfterCrossingMessages < afterCrossingMessages.Count - 1)
			{
				indexOfAfterCrossingMessages++;
			}
			else
			{
				indexOfAfterCrossingMessages = 0;
			}
			index = indexOfAfterCrossingMessages;
			break;
		case(AudioEvent.AudioEventType.Blend):
			if(indexOfBlendingMessages < blendingMessages.Count - 1)
			{
				indexOfBlendingMessages++;
			}
			else
			{
				indexOfBlendingMessages = 0;
			}
			index = indexOfBlendingMessages;
			break;
		case(AudioEvent.AudioEventType.General):
			if(indexOfGeneralMessages < generalMessages.Count - 1)
			{
				indexOfGeneralMessages++;
			}
			else
			{
				indexOfGeneralMessages = 0;
			}
			index = indexOfGeneralMessages;
			break;
		case(AudioEvent.AudioEventType.Specific):
			if(indexOfSpecificMessages < specificMessages.Count - 1)
			{
				indexOfSpecificMessages++;
			}
			else
			{
				indexOfSpecificMessages = 0;
			}
			index = indexOfSpecificMessages;
			break;
		case(AudioEvent.AudioEventType.Boost):
			if(indexOfBoostMessages < boostMessages.Count - 1)
			{
				indexOfBoostMessages++;
			}
			else
			{
				indexOfBoostMessages = 0;
			}
			index = indexOfBoostMessages;
			break;
		case(AudioEvent.AudioEventType.Overtaking):
			if(indexOfOvertakingMessages < overtakingMessages.Count - 1)
			{
				indexOfOvertakingMessages++;
			}
			else
			{
				indexOfOvertakingMessages = 0;
			}
			index = indexOfOvertakingMessages;
			break;
		case(AudioEvent.AudioEventType.Timer):
			if(indexOfTimerMessages < timerMessages.Count - 1)
			{
				indexOfTimerMessages++;
			}
			else
			{
				indexOfTimerMessages = 0;
			}
			index = indexOfTimerMessages;
			break;
		case(AudioEvent.AudioEventType.Lap):
			if(indexOfLapMessages < lapMessages.Count - 1)
			{
				indexOfLapMessages++;
			}
			else
			{
				indexOfLapMessages = 0;
			}
			index = indexOfLapMessages;
			break;
		case(AudioEvent.AudioEventType.Checkpoint):
			if(indexOfCheckpointMessages < checkpointMessages.Count - 1)
			{
				indexOfCheckpointMessages++;
			}
			else
			{
				indexOfCheckpointMessages = 0;
			}
			index = indexOfCheckpointMessages;
			break;
		}
		
		return l[index];
	}
	
	/// <summary>
	/// A tick happens at most once per frame, after a second or more since lastTime. Countdowns
	/// drop by exactly 1 per tick however long the gap, so an elapsed 2.5 s still lowers expireTime
	/// by 1.
	/// </summary>
	void Update()
	{
		if(!shouldPlay)
			return;
		
		int i;
		float elapsedTime = Time.time - lastTime;
		
		if(elapsedTime >= 1f && audioQueue.Count > 0)
		{
			for(i = 0; i < audioQueue.Count; i++)
			{
				AudioEvent e = audioQueue[i];
				e.expireTime--;
			}
			
			checkForExpiredEvents(elapsedTime);
			
			// While playLength remains, the current event only counts down; at 0, or with no
			// current event, RemoveEvent drops it and the next head starts.
			if(currentEvent != null && currentEvent.playLength > 0)
			{
				currentEvent.playLength -= 1;
			}
			else
			{
				RemoveEvent(currentEvent);
			}
			
			lastTime = Time.time;
		}
		
		// Checked every frame, so an emptied queue gets the next general message at once; nothing
		// is added if generalMessages is missing or empty.
		if(audioQueue.Count <= 0)
		{
			AudioEvent e = getNextAudioEventFromList(generalMessages, AudioEvent.AudioEventType.General);
			AddEvent(e);
		}
		
		updateDebugLabel();
	}
	
	/// <summary>
	/// Collects first and removes afterwards, because removing inside the indexed loop would skip
	/// the element after each removal. An expired event can remain currentEvent.
	/// </summary>
	void checkForExpiredEvents(float elapsedTime)
	{
		List<AudioEvent> eventsToRemove = new List<AudioEvent>();
		
		for(int i = 0; i < audioQueue.Count; i++)
		{
			AudioEvent e = audioQueue[i];
			
			if(e.expireTime <= 0)
			{
				eventsToRemove.Add(audioQueue[i]);
			}
		}
		
		for(int i = 0; i < eventsToRemove.Count; i++)
		{
			audioQueue.Remove(eventsToRemove[i]);
		}
	}
	
	/// <summary>
	/// Rebuilt each frame; the leading newline on the first row separates the header's dashes from
	/// the entries.
	/// </summary>
	void updateDebugLabel()
	{
		string displayText = "Audio Type - Priority - Expiry\n--------------------------------------------";
		
		int i;
		for(i = 0; i < audioQueue.Count; i++)
		{
			AudioEvent e = audioQueue[i];
			string eTypeStr = AudioEvent.GetString(e.type);
			
			if(i == 0)
			{
				displayText += "\n" + 
					eTypeStr + " - " + e.priority + " - " + e.expireTime + "\n";
			}
			else
			{
				displayText +=  eTypeStr + " - " + e.priority + " - " + e.expireTime + "\n";
			}
		}
		
		if(debugLabel != null)
			debugLabel.TextKey = displayText;
	}
}
