// Stand-in for Edy's Vehicle Physics (CarControl): the car controller's inputs and settings as plain fields; no physics.
using UnityEngine;

public class CarControl : MonoBehaviour
{
	public float steerInput;
	public float motorInput;
	public float brakeInput;
	public float handbrakeInput;
	public int gearInput;

	public float motorPerformancePeak;

	public CarFrictionCurve ForwardWheelFriction = new CarFrictionCurve();
	public CarFrictionCurve SidewaysWheelFriction = new CarFrictionCurve();
}
