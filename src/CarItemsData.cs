using UnityEngine;

/// <summary>Asset with a car's customisation items and the selected one per category.</summary>
public class CarItemsData : ScriptableObject
{
	public string owner;

	public Item GetItem(string category, int id)
	{
		throw new System.NotImplementedException();
	}

	public Item GetSelectedItem(string category)
	{
		throw new System.NotImplementedException();
	}

	public int GetItemIdInCategory(Item item)
	{
		throw new System.NotImplementedException();
	}
}
