using UnityEngine;

/// <summary>Car item in the garage list: its index, model and name.</summary>
public class CarInformations : MonoBehaviour
{
	public int carindex;
	public string carModel;
	public string carName;
}
