using UnityEngine;

/// <summary>
/// Plate item in a plate list: its index, model and plate, shown on its "Label(code)" and "Label(number)".
/// An item given no plate shows its entry of "platesList".
/// </summary>
public class PlateInformations : MonoBehaviour
{
	public int plateindex;
	public string plateModel;
	PlateData data;

	public PlateData getPlateData()
	{
		if (data == null)
		{
			data = ((PlateListData)Resources.Load("platesList", typeof(PlateListData))).plates[plateindex];
			plateModel = data.model;
		}
		return data;
	}

	public void setPlateData(PlateData data)
	{
		this.data = data;
	}

	void Start()
	{
		UpdatePlate();
	}

	void UpdatePlate()
	{
		transform.FindChild("Label(code)").GetComponent<UILabel>().text = getPlateData().code;
		transform.FindChild("Label(number)").GetComponent<UILabel>().text = getPlateData().number;
	}

	/// <summary>Makes this plate the car's plate, as NumberPlate shows it.</summary>
	void SetPlateCodeInPrefs()
	{
		PlayerPrefsWrapper.SetString("PlateCode", getPlateData().code);
		PlayerPrefsWrapper.SetInt("PlateNumber", int.Parse(getPlateData().number));
		PlayerPrefsWrapper.SetString("plate_model", plateModel);
	}
}
