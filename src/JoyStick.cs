using UnityEngine;

/// <summary>Touch joystick that publishes named forces for the walking player.</summary>
public class JoyStick : MonoBehaviour
{
	public static bool joyEnabled;

	public static Vector3 getForceInput(string fName)
	{
		throw new System.NotImplementedException();
	}

	public static bool getForceActive(string fName, ref Vector2 force)
	{
		throw new System.NotImplementedException();
	}

	public static void zeroAllForces()
	{
		throw new System.NotImplementedException();
	}

	public static int getFreeTouchId()
	{
		throw new System.NotImplementedException();
	}
}
