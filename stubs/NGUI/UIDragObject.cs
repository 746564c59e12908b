// Stand-in for NGUI (UIDragObject): the transform that dragging this object moves.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
	public Transform target;
}
