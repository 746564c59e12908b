using UnityEngine;

/// <summary>One number plate: code, number, model and price.</summary>
[System.Serializable]
public class PlateData
{
	public enum PlateType
	{
		Long,
		Short
	}

	public string code;
	public string number;
	public string model;
	public int price;

	/// <summary>Code and number together name one plate.</summary>
	public string getUniqueCode()
	{
		return code + "-" + number;
	}
}
