// Stand-in for the Unity engine (UnityEngine): MeshCollider, a mesh-shaped collider (never hit by raycasts here).
namespace UnityEngine
{
	public sealed class MeshCollider : Collider { }
}
