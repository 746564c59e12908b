/*
 * Concrete BaseRespawnCollider component with no additions; Unity guarantees an attached Collider.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class RespawnCollider : BaseRespawnCollider {
	public RespawnCollider() : base() {}
}
