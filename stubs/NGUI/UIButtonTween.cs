// Stand-in for NGUI (UIButtonTween): marks an object as a button; no member is used.
using UnityEngine;

public class UIButtonTween : MonoBehaviour
{
}
