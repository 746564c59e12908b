using UnityEngine;

/// <summary>
/// Sits on the walking player: tells when it jumps and how far it is above the ground.
/// </summary>
public class jumpLocater : MonoBehaviour
{
	public bool Jumping;
	public bool jumpAnimation;
	public float stepSize;
	float upSpeed;

	/// <summary>
	/// On the ground, Space or motionsStick's "Jump" command starts a jump unless the last jump clip
	/// still plays. While Jumping it moves the player up at 4 a second, down again at 9.8 a second
	/// squared, and forward at stepSize a second, till it lands.
	/// </summary>
	void Update()
	{
		Vector2 force = Vector2.zero;
		if (!Jumping && !jumpAnimation && playerInSpace() <= 0.5f && (Input.GetKeyDown(KeyCode.Space) || motionsStick.getForceActive("Jump", ref force)))
		{
			Jumping = true;
			upSpeed = 4;
		}
		if (!Jumping)
			return;
		upSpeed -= 9.8f * Time.deltaTime;
		CharacterController controller = GetComponent<CharacterController>();
		if ((controller.Move((Vector3.up * upSpeed + transform.forward * stepSize) * Time.deltaTime) & CollisionFlags.Below) != 0)
			Jumping = false;
	}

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
