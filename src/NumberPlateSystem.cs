using UnityEngine;
using System.Collections.Generic;

/// <summary>Reads and stores the list of purchased plates under a prefs key.</summary>
public static class NumberPlateSystem
{
	public static List<PlateData> getPurchasedPlates(string key)
	{
		throw new System.NotImplementedException();
	}

	public static void setPurchasedPlates(string key, List<PlateData> plates)
	{
		throw new System.NotImplementedException();
	}
}
