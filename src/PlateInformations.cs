using UnityEngine;

/// <summary>Plate item in a plate list: its index, model and plate data.</summary>
public class PlateInformations : MonoBehaviour
{
	public int plateindex;
	public string plateModel;

	public PlateData getPlateData()
	{
		throw new System.NotImplementedException();
	}

	public void setPlateData(PlateData data)
	{
		throw new System.NotImplementedException();
	}
}
