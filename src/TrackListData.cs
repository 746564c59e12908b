/*
 * Asset holding all tracks, looked up by scene or level name.
 */
using UnityEngine;
using System;

public class TrackListData : ScriptableObject {
	public TrackData[] tracks;
	
	public string getTrackReadableName(string scene)
	{
		foreach(TrackData track in tracks)
		{
			// Exact, case-sensitive match; returns an empty string when none matches.
			if(track.name == scene) return track.readableName;
		}
		
		return string.Empty;
	}

    public TrackData GetDataOf(string level) {
        foreach (TrackData data in tracks) {
            // Case-insensitive, unlike the lookup above; returns null when none matches.
            if (data.name.ToLower() == level.ToLower()) {
                return data;
            }
        }
        return null;
    }
}
