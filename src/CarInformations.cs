using UnityEngine;

/// <summary>Car item in the garage list: its index, and the model and name of its entry in "carsList".</summary>
public class CarInformations : MonoBehaviour
{
	public int carindex;

	public string carModel
	{
		get { return Entry.model; }
	}

	public string carName
	{
		get { return Entry.name; }
	}

	CarListData.Car Entry
	{
		get { return ((CarListData)Resources.Load("carsList", typeof(CarListData))).cars[carindex]; }
	}

	void Start()
	{
		// The prefab holds one blank model for every car: it takes this car's model name.
		GetComponentInChildren<CustomizeCar>().name = carModel;
		transform.FindChild("Label").GetComponent<UILabel>().text = carName;
	}

	/// <summary>
	/// The selected car is the one driven (LoadUpgradeFromPlayerPrefs reads its model); the garage shows it.
	/// </summary>
	void OnSelectItem()
	{
		PlayerPrefsWrapper.SetString("car_body_model", carModel);
		GarageGui garage = FindObjectOfType(typeof(GarageGui)) as GarageGui;
		if (garage)
			garage.UpdateItemsGui();
	}
}
