using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>Reads and stores the list of purchased plates, as JSON text, under a key of the current profile's prefs.</summary>
public static class NumberPlateSystem
{
	public static List<PlateData> getPurchasedPlates(string key)
	{
		string text = PlayerPrefsWrapper.GetString(key, "");
		return text == "" ? new List<PlateData>() : JsonMapper.ToObject<List<PlateData>>(text);
	}

	public static void setPurchasedPlates(string key, List<PlateData> plates)
	{
		PlayerPrefsWrapper.SetString(key, JsonMapper.ToJson(plates));
	}
}
