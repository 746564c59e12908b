using UnityEngine;
using System.Collections.Generic;

/// <summary>Garage button bound to car items by category and id.</summary>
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
}
