using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Garage button bound to car items by category and id (GarageGui fills items for the shown car). Its mark
/// shows whether its items are the ones on the car; a click puts them on.
/// </summary>
public class CarItemCommand : MonoBehaviour
{
	[System.Serializable]
	public class ItemsContainer
	{
		public string category;
		public int id;
	}

	public ItemsContainer[] container;
	public List<Item> items;
	public string owner;
	public GameObject activeMark;

	void Activate()
	{
		activeMark.SetActive(true);
	}

	void DeActivate()
	{
		activeMark.SetActive(false);
	}

	void OnClick()
	{
		if (items == null)
			return;
		GarageGui garage = FindObjectOfType(typeof(GarageGui)) as GarageGui;
		foreach (Item item in items)
			item.Select();
		garage.UpdateCar();
		garage.SendMessage("OnItemPressed", this);
	}
}
