using UnityEngine;

/// <summary>Race scene object: the player's car, the lap count and the racing lines.</summary>
public class RacingSystem : MonoBehaviour
{
	public GameObject carObject;
	public int LapNumber;

	public RacingLine GetNearestRacingLine(Vector3 position)
	{
		throw new System.NotImplementedException();
	}
}
