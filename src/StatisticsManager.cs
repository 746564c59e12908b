using UnityEngine;

/// <summary>Singleton that records the player's statistics by id.</summary>
public class StatisticsManager
{
	public static StatisticsManager Instance
	{
		get { throw new System.NotImplementedException(); }
	}

	public void UpdateStatistic(string statisticId, int value)
	{
		throw new System.NotImplementedException();
	}
}
