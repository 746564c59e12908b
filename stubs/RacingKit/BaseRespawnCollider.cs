// Stand-in for the racing AI and timing kit: BaseRespawnCollider, a trigger that sends "ResetCar" to a vehicle entering it.
using UnityEngine;

public class BaseRespawnCollider : MonoBehaviour {

	public void OnTriggerEnter(Collider other) {
		VehicleInterface vehicle = ProRacingAI.GetVehicleInterface(other);
		if (vehicle != null) {
			vehicle.GetGameObject().SendMessage("ResetCar", SendMessageOptions.DontRequireReceiver);
		}
	}
}
