// Stand-in for NGUI (UIFont): a font asset given to labels.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
