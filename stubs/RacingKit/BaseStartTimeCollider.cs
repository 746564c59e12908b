// Stand-in for the racing AI and timing kit: BaseStartTimeCollider, the start line trigger that starts a vehicle's race clock.
using UnityEngine;

public class BaseStartTimeCollider : MonoBehaviour {

	public void OnTriggerEnter(Collider other) {
		VehicleInterface vehicle = ProRacingAI.GetVehicleInterface(other);
		if (vehicle != null) {
			BaseCheckpointManager.instance.StartLineCrossed(vehicle);
		}
	}
}
