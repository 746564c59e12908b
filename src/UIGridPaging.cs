using UnityEngine;

/// <summary>Pages through a grid of items.</summary>
public class UIGridPaging : MonoBehaviour
{
}
