using UnityEngine;

/// <summary>Gives a car a speed boost when it takes a boost pickup.</summary>
public class ApplyBoost : MonoBehaviour
{
	public RacingSystem system;

	// Speed gained per second of boost, along the car's forward direction.
	const float acceleration = 10f;
	float boostEnd;

	public void Init()
	{
		system = FindObjectOfType(typeof(RacingSystem)) as RacingSystem;
	}

	/// <summary>Boosts the car for amount seconds, then lets it go.</summary>
	public void Boost(float amount)
	{
		boostEnd = Time.time + amount;
		enabled = true;
	}

	void FixedUpdate()
	{
		if (Time.time >= boostEnd)
		{
			enabled = false;
			return;
		}
		rigidbody.velocity += transform.forward * acceleration * Time.fixedDeltaTime;
	}
}
