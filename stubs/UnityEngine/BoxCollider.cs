// Stand-in for the Unity engine (UnityEngine): BoxCollider, a box (center and size in the object's space) that Physics.Raycast hits.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}
}
