using UnityEngine;

/// <summary>Stat bar of the garage screen: the stat, out of 100, fills the slider on its object.</summary>
public class ProgressBar : MonoBehaviour
{
	public float Progress
	{
		set { GetComponent<UISlider>().sliderValue = value / 100f; }
	}
}
