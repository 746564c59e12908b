using UnityEngine;

/// <summary>Camera that follows the walking player, with zoom and elevation.</summary>
public class cameraMan : MonoBehaviour
{
	public float zoomvalue;
	public float elevationvalue;
	public bool initPlaced;

	public void nextCamera()
	{
		throw new System.NotImplementedException();
	}

	public void iUpdate(float stepSize)
	{
		throw new System.NotImplementedException();
	}
}
