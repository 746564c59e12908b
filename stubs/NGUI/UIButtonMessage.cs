// Stand-in for NGUI (UIButtonMessage): marks an object as a button; no member is used.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
}
