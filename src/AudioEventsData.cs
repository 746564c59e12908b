using UnityEngine;
using System.Collections.Generic;

/// <summary>Asset with a list of commentary messages.</summary>
public class AudioEventsData : ScriptableObject
{
	public List<AudioEvent> items;
}
