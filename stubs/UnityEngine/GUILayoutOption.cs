// Stand-in for the Unity engine (UnityEngine): GUILayoutOption, a fixed width for a GUILayout control.
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal float width;

		internal GUILayoutOption(float width)
		{
			this.width = width;
		}
	}
}
