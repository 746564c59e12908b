// Stand-in for NGUI (UIButtonScale): marks an object as a button; no member is used.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
