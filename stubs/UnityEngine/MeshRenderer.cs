// Stand-in for the Unity engine (UnityEngine): MeshRenderer, a renderer of a mesh.
namespace UnityEngine
{
	public sealed class MeshRenderer : Renderer { }
}
