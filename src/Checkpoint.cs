/*
 * Concrete checkpoint component that adds nothing to BaseCheckpoint, requiring a Collider.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Checkpoint : BaseCheckpoint {
	public Checkpoint() : base() {}
}
