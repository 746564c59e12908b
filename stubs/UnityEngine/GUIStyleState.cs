// Stand-in for the Unity engine (UnityEngine): GUIStyleState, a style's look in one state.
using System;

namespace UnityEngine
{
	[Serializable]
	public sealed class GUIStyleState
	{
		public Color textColor = Color.black;
	}
}
