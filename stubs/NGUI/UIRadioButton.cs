// Stand-in for NGUI 2 (UIRadioButton): only its enabled state is used.
using UnityEngine;

public class UIRadioButton : MonoBehaviour
{
}
