using UnityEngine;

/// <summary>
/// Follows the walking player (target) with one of the cameras it holds: iUpdate keeps that camera
/// zoomvalue behind and elevationvalue above the player, looking at it. The camera is put there at
/// once while initPlaced is false, and otherwise moves there one unit a second faster than the
/// player's step.
/// </summary>
public class cameraMan : MonoBehaviour
{
	public Transform target;
	public Camera[] cameras = new Camera[0];
	public float zoomvalue = 2;
	public float elevationvalue = 1;
	public bool initPlaced;
	int current;

	public void nextCamera()
	{
		current = (current + 1) % cameras.Length;
		for (int i = 0; i < cameras.Length; i++)
			cameras[i].enabled = i == current;
		initPlaced = false;
	}

	public void iUpdate(float stepSize)
	{
		Transform view = cameras[current].transform;
		Vector3 place = target.position - target.forward * zoomvalue + Vector3.up * elevationvalue;
		view.position = initPlaced ? Vector3.MoveTowards(view.position, place, (Mathf.Abs(stepSize) + 1) * Time.deltaTime) : place;
		view.forward = target.position - view.position;
		initPlaced = true;
	}
}
