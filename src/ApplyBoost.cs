using UnityEngine;

/// <summary>Gives a car a speed boost when it takes a boost pickup.</summary>
public class ApplyBoost : MonoBehaviour
{
	public RacingSystem system;

	public void Init()
	{
		throw new System.NotImplementedException();
	}

	public void Boost(float amount)
	{
		throw new System.NotImplementedException();
	}
}
