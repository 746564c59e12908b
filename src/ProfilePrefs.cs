using System;

/// <summary>
/// Profile events: ProfileCreated is raised when a new profile is made, so it gets the defaults.
/// </summary>
public static class ProfilePrefs
{
	public static event Action ProfileCreated;
}
