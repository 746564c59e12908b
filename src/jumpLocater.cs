using UnityEngine;

/// <summary>
/// Sits on the walking player: tells when it jumps and how far it is above the ground.
/// </summary>
public class jumpLocater : MonoBehaviour
{
	public bool Jumping;
	public bool jumpAnimation;
	public float stepSize;

	/// <summary>
	/// The height above the ground straight below, or infinity over no ground.
	/// </summary>
	public float playerInSpace()
	{
		RaycastHit hit;
		if (Physics.Raycast(new Ray(transform.position, -Vector3.up), out hit, float.PositiveInfinity))
			return hit.distance;
		return float.PositiveInfinity;
	}
}
