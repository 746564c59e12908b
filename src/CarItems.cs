using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The customisation items of a garage car item, from its model's "&lt;model&gt;_items" asset; items stays
/// null for a car without one.
/// </summary>
public class CarItems : MonoBehaviour
{
	public List<Item> items;
	public CarItemsData data;

	void Awake()
	{
		string model = GetComponent<CarInformations>().carModel;
		CarItemsData asset = (CarItemsData)Resources.Load(model + "_items", typeof(CarItemsData));
		if (asset == null)
			return;
		data = Instantiate(asset) as CarItemsData;
		data.owner = model;
		items = data.items;
	}

	public Item GetItem(string category, int id)
	{
		return data.GetItem(category, id);
	}
}
