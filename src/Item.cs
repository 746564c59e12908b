using UnityEngine;

/// <summary>
/// One customisation item of a car: category, name, owner (the car's model) and values. The item chosen
/// in a category is kept in the prefs under owner + "_" + category.
/// </summary>
[System.Serializable]
public class Item
{
	public string name;
	public string category;
	public string owner;
	public string[] values;

	string Key
	{
		get { return owner + "_" + category; }
	}

	public bool IsSelected()
	{
		return PlayerPrefsWrapper.GetString(Key) == name;
	}

	public void Select()
	{
		PlayerPrefsWrapper.SetString(Key, name);
	}

	/// <summary>Puts this item on the car (a garage car item).</summary>
	public void Change(GameObject car)
	{
		car.GetComponentInChildren<CustomizeCar>().Apply(this);
	}
}
