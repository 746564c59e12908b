using UnityEngine;

/// <summary>Asset listing the plates on sale.</summary>
public class PlateListData : ScriptableObject
{
	public PlateData[] plates;
}
