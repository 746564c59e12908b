using UnityEngine;

/// <summary>Singleton that records the player's statistics by id, in the current profile's prefs.</summary>
public class StatisticsManager
{
	static StatisticsManager instance;

	public static StatisticsManager Instance
	{
		get
		{
			if (instance == null)
				instance = new StatisticsManager();
			return instance;
		}
	}

	public void UpdateStatistic(string statisticId, int value)
	{
		PlayerPrefsWrapper.SetInt(statisticId, value);
	}
}
