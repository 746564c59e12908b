using UnityEngine;
using System.Collections.Generic;

/// <summary>The customisation items of a car in the garage.</summary>
public class CarItems : MonoBehaviour
{
	public List<Item> items;

	public Item GetItem(string category, int id)
	{
		throw new System.NotImplementedException();
	}
}
