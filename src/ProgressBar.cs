using UnityEngine;

/// <summary>Stat bar of the garage screen.</summary>
public class ProgressBar : MonoBehaviour
{
	public float Progress
	{
		set { throw new System.NotImplementedException(); }
	}
}
