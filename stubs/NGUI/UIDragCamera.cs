// Stand-in for NGUI 2 (UIDragCamera): the draggable camera that dragging this object moves.
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}
