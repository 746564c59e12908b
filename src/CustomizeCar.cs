using UnityEngine;

/// <summary>Car model that applies its selected customisation items.</summary>
public class CustomizeCar : MonoBehaviour
{
	public Item GetItem(string category)
	{
		throw new System.NotImplementedException();
	}

	public void DoCustomize()
	{
		throw new System.NotImplementedException();
	}
}
