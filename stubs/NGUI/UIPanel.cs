// Stand-in for NGUI (UIPanel): the panel that groups widgets; nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
