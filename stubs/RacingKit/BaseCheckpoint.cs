// Stand-in for the racing AI and timing kit: BaseCheckpoint, a trigger that reports vehicles to the checkpoint manager.
using UnityEngine;

public class BaseCheckpoint : MonoBehaviour {

	public void OnTriggerEnter(Collider other) {
		VehicleInterface vehicle = ProRacingAI.GetVehicleInterface(other);
		if (vehicle != null) {
			BaseCheckpointManager.instance.CheckpointReached(vehicle, this);
		}
	}
}
