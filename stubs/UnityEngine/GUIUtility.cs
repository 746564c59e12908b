// Stand-in for the Unity engine (UnityEngine): GUIUtility; no control is ever being dragged, so hotControl stays 0.
namespace UnityEngine
{
	public class GUIUtility
	{
		public static int hotControl { get; set; }
	}
}
