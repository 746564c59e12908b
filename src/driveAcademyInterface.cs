using UnityEngine;

/// <summary>Driving academy rewards: money and XP of a level.</summary>
public static class driveAcademyInterface
{
	public static Vector2 GetLevelBPandCash(string appKey, int levelIndex)
	{
		throw new System.NotImplementedException();
	}
}
