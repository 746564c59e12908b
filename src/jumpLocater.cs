using UnityEngine;

/// <summary>Tells when the walking player jumps and how far it is in the air.</summary>
public class jumpLocater : MonoBehaviour
{
	public bool Jumping;
	public bool jumpAnimation;
	public float stepSize;

	public float playerInSpace()
	{
		throw new System.NotImplementedException();
	}
}
