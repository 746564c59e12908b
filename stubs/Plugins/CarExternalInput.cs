// Stand-in for Edy's Vehicle Physics (CarExternalInput): base of scripts that drive a CarControl.
using UnityEngine;

public class CarExternalInput : MonoBehaviour
{
	protected CarControl m_CarControl;
}
