using UnityEngine;

/// <summary>Asset listing the cars of the garage.</summary>
public class CarListData : ScriptableObject
{
	[System.Serializable]
	public class Car
	{
		public string model;
		public string name;
	}

	public Car[] cars;
}
