using UnityEngine;

/// <summary>Race scene object: the player's car, the lap count and the racing lines.</summary>
public class RacingSystem : MonoBehaviour
{
	public GameObject carObject;
	public int LapNumber;

	/// <summary>The scene's racing line with a node nearest to the position; null when there is none.</summary>
	public RacingLine GetNearestRacingLine(Vector3 position)
	{
		RacingLine nearest = null;
		float nearestDistance = float.MaxValue;
		foreach (RacingLine line in FindObjectsOfType(typeof(RacingLine)))
		{
			foreach (Vector3 node in line.nodes)
			{
				float distance = (node - position).sqrMagnitude;
				if (distance < nearestDistance)
				{
					nearestDistance = distance;
					nearest = line;
				}
			}
		}
		return nearest;
	}
}
