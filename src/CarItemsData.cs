using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Asset "&lt;model&gt;_items" with a car's customisation items. An item's id is its place among the items of
/// its category; the first of a category stands selected until another is chosen.
/// </summary>
public class CarItemsData : ScriptableObject
{
	public string owner;
	public List<Item> items;

	List<Item> Category(string category)
	{
		List<Item> found = items.FindAll(item => item.category == category);
		foreach (Item item in found)
			item.owner = owner;
		return found;
	}

	public Item GetItem(string category, int id)
	{
		List<Item> found = Category(category);
		return id >= 0 && id < found.Count ? found[id] : null;
	}

	public Item GetSelectedItem(string category)
	{
		List<Item> found = Category(category);
		Item selected = found.Find(item => item.IsSelected());
		return selected ?? (found.Count > 0 ? found[0] : null);
	}

	public int GetItemIdInCategory(Item item)
	{
		return Category(item.category).IndexOf(item);
	}
}
