// Stand-in for NGUI 2 (UIDraggableCamera): a camera moved by UIDragCamera drags.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
}
