using UnityEngine;
using System.Collections.Generic;

/// <summary>Car model of a garage car item, wearing one item of each category.</summary>
public class CustomizeCar : MonoBehaviour
{
	Dictionary<string, Item> applied = new Dictionary<string, Item>();

	void Start()
	{
		DoCustomize();
	}

	/// <summary>The item the car wears in the category, or null.</summary>
	public Item GetItem(string category)
	{
		Item item;
		applied.TryGetValue(category, out item);
		return item;
	}

	public void Apply(Item item)
	{
		applied[item.category] = item;
	}

	/// <summary>Puts on the selected item of each category of the car's items, and keeps it selected.</summary>
	public void DoCustomize()
	{
		CarItems carItems = transform.parent.GetComponent<CarItems>();
		if (carItems == null)
			carItems = transform.parent.gameObject.AddComponent<CarItems>();
		if (carItems.items == null)
			return;
		foreach (Item item in carItems.items)
		{
			Item selected = carItems.data.GetSelectedItem(item.category);
			selected.Select();
			Apply(selected);
		}
	}
}
