// Stand-in for the racing AI and timing kit: ProRacingAI, the AI driver's settings and inputs (no driving).
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ProRacingAI {

	public enum VehicleType { AI, PLAYER }

	public class InputParameters {
		public float throttle;
		public float brake;
		public float steering;
	}

	[Serializable]
	public class VehicleInformation {
		public Vector3 currentNodePosition;
		public Vector3 destinationPosition;
	}

	public VehicleType vehicleType;
	public BaseRacingLine racingLine;
	public BaseRacingLine[] racingLines = new BaseRacingLine[0];
	public int currentRacingLine;
	public float trackPercentage;
	public float speed;
	// What GetInput hands to the car.
	public float throttle;
	public float brake;
	public float steering;

	Rigidbody rigidbody;

	public VehicleInformation VehicleInfo { get; } = new VehicleInformation();

	public void Init(Rigidbody rigidbody) {
		this.rigidbody = rigidbody;
	}

	public void GetInput(InputParameters input) {
		input.throttle = throttle;
		input.brake = brake;
		input.steering = steering;
	}

	// The nearest node of the racing line becomes the current node and the next one the destination.
	public float CalculateTrackPercentage(Vector3 position) {
		if (racingLine != null && racingLine.nodes.Length > 0) {
			Vector3[] nodes = racingLine.nodes;
			int nearest = 0;
			for (int i = 1; i < nodes.Length; i++) {
				if ((nodes[i] - position).sqrMagnitude < (nodes[nearest] - position).sqrMagnitude) {
					nearest = i;
				}
			}
			VehicleInfo.currentNodePosition = nodes[nearest];
			VehicleInfo.destinationPosition = nodes[(nearest + 1) % nodes.Length];
			trackPercentage = (float)nearest / nodes.Length;
		}
		return trackPercentage;
	}

	public int IndexOfRacingLine(BaseRacingLine racingLine) {
		return Array.IndexOf(racingLines, racingLine);
	}

	public void Draw() {
	}

	// Back on the racing line at the current node, standing still.
	public void ResetCar() {
		Teleport(VehicleInfo.currentNodePosition, rigidbody.transform.rotation);
	}

	public void Teleport(Vector3 position, Quaternion rotation) {
		rigidbody.velocity = Vector3.zero;
		rigidbody.transform.position = position;
		rigidbody.transform.rotation = rotation;
	}

	// Every active vehicle in the scene.
	public static List<VehicleInterface> FindVehicles() {
		List<VehicleInterface> vehicles = new List<VehicleInterface>();
		foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour))) {
			if (behaviour is VehicleInterface) {
				vehicles.Add((VehicleInterface)behaviour);
			}
		}
		return vehicles;
	}

	// The vehicle a rigidbody (or a collider) belongs to: the first one on its object or above it.
	public static VehicleInterface GetVehicleInterface(Component component) {
		for (Transform t = component == null ? null : component.transform; t != null; t = t.parent) {
			foreach (MonoBehaviour behaviour in t.gameObject.GetComponents<MonoBehaviour>()) {
				if (behaviour is VehicleInterface) {
					return (VehicleInterface)behaviour;
				}
			}
		}
		return null;
	}
}
