/*
 * Concrete BaseStartTimeCollider component with no additions; Unity guarantees an attached
 * Collider.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class StartTimeCollider : BaseStartTimeCollider {
	public StartTimeCollider() : base() {}
}
