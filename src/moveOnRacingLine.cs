/*
 * Turns a vehicle into an invisible mover along the AI racing line. Start sets a huge lap count,
 * hides meshes and labels, drops gravity and mesh colliders, and disables cameras that cannot see
 * the HUD layer. Update pulls the vehicle toward the AI's current node and pushes it toward the
 * destination.
 */
using UnityEngine;

public class moveOnRacingLine : MonoBehaviour {
	AI4EdyVehiclePhysics edyAi;
	public float speed = 30;
	public float height = 5;
	public int lapsCount = 0;
	int currentLap = 0;
	float currentTime;

	// Use this for initialization
	void Start () {
		edyAi = gameObject.GetComponent<AI4EdyVehiclePhysics>();
		//Lap count
		RacingSystem racingsystem = FindObjectOfType(typeof(RacingSystem)) as RacingSystem;
		// Requires a RacingSystem in the scene.
		racingsystem.LapNumber = 9999; // infinite
		//To hide meshes
		MeshRenderer[] meshrenderers = GetComponentsInChildren <MeshRenderer>();
		foreach (MeshRenderer meshrenderer in meshrenderers) {
			meshrenderer.enabled = false;
		}
		SkinnedMeshRenderer[] skinnedmeshrenderers = GetComponentsInChildren <SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer skinnedmeshrenderer in skinnedmeshrenderers) {
			skinnedmeshrenderer.enabled = false;
		}
		//Disable gravity and colliders
		rigidbody.useGravity = false;
		MeshCollider[] colliders = GetComponentsInChildren <MeshCollider>();
		foreach (Collider coll in colliders) {
			coll.enabled = false;
		}

		UILabelDynamic[] labels = GetComponentsInChildren <UILabelDynamic>();
		foreach (UILabelDynamic label in labels) {
            label.enabled = false;
		}
		Camera[] allCams = Camera.FindObjectsOfType(typeof(Camera)) as Camera[];
		int HudLayer = LayerMask.NameToLayer("HUD");
		foreach (Camera cam in allCams) {
			// A mask of -1 renders every layer, HUD included, so such cameras are kept.
			if (cam.cullingMask == -1)
				continue;

			// For example, if HUD is layer 8 the bit is 256; cameras without it are switched off.
			if ((cam.cullingMask & (1 << HudLayer)) == 0){
				cam.enabled = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (currentLap > lapsCount){
			enabled = false;
			return;
		}
		float raceProgress = edyAi.proRacingAI.CalculateTrackPercentage(transform.position);
		Vector3 targetPos = edyAi.proRacingAI.VehicleInfo.currentNodePosition;
		targetPos.y +=height;
		Vector3 destPos = edyAi.proRacingAI.VehicleInfo.destinationPosition;
		destPos.y += height;
		Vector3 followPos = transform.position;
		// Eases x and z toward the node by deltaTime of the gap each frame, such as 2% at 50 fps,
		// while y snaps to node height plus height.
		followPos.x += (targetPos.x- followPos.x)*Time.deltaTime ;
		followPos.z += (targetPos.z - followPos.z)*Time.deltaTime ; 
		followPos.y = targetPos.y;
		transform.position = followPos;
		Vector3 forward = destPos-transform.position;
		forward.Normalize();
		float forwardY = forward.y;
		// Flattening before the step keeps movement horizontal; the restored y still tilts the
		// facing toward the destination.
		forward.y = 0;
		transform.position += forward * Time.deltaTime * speed;
		forward.y = forwardY;
		transform.forward = forward;
		currentTime += Time.deltaTime;
	}
}
