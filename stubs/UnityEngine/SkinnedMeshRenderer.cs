// Stand-in for the Unity engine (UnityEngine): SkinnedMeshRenderer, a renderer of a skinned mesh.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer { }
}
