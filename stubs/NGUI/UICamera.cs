// Stand-in for NGUI (UICamera): the object under the pointer, set by the host.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;
}
