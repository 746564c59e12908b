// Stand-in for the Unity engine (UnityEngine): LayerMask, with Unity's built-in layer names and the
// game's own user layer (HUD, layer 8) as its project settings would name it.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "HUD" };

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(names, layerName);
		}
	}
}
