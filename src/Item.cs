using UnityEngine;

/// <summary>One customisation item of a car: category, owner and values.</summary>
[System.Serializable]
public class Item
{
	public string category;
	public string owner;
	public string[] values;

	public bool IsSelected()
	{
		throw new System.NotImplementedException();
	}

	public void Select()
	{
		throw new System.NotImplementedException();
	}

	public void Change(GameObject car)
	{
		throw new System.NotImplementedException();
	}
}
