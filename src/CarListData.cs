using UnityEngine;

/// <summary>Asset listing the cars of the garage.</summary>
public class CarListData : ScriptableObject
{
	public string[] cars;
}
