// Stand-in for the racing AI and timing kit: VehicleInterface, what a vehicle gives the kit.
using UnityEngine;

public interface VehicleInterface {
	GameObject GetGameObject();
	ProRacingAI GetProRacingAI();
}
