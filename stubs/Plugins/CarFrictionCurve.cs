// Stand-in for Edy's Vehicle Physics (CarFrictionCurve): a wheel friction setting as plain fields.
using System;

[Serializable]
public class CarFrictionCurve
{
	public float grip;
	public float gripRange;
}
