using UnityEngine;

/// <summary>Driving academy rewards: money and XP of a level.</summary>
public static class driveAcademyInterface
{
	/// <summary>
	/// Resources/DriveAcademyRewards holds "appKey_level=money,xp" lines; a level not listed gives
	/// none.
	/// </summary>
	public static Vector2 GetLevelBPandCash(string appKey, int levelIndex)
	{
		TextAsset rewards = Resources.Load("DriveAcademyRewards") as TextAsset;
		foreach (string line in rewards.text.Split('\n'))
		{
			string[] parts = line.Trim().Split('=', ',');
			if (parts.Length == 3 && parts[0] == appKey + "_" + levelIndex)
				return new Vector2(float.Parse(parts[1]), float.Parse(parts[2]));
		}
		return Vector2.zero;
	}
}
