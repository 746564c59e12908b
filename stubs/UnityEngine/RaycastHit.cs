// Stand-in for the Unity engine (UnityEngine): RaycastHit, what Physics.Raycast hit.
namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider hitCollider;
		internal Vector3 hitPoint;
		internal float hitDistance;

		public Collider collider { get { return hitCollider; } }
		public Vector3 point { get { return hitPoint; } }
		public float distance { get { return hitDistance; } }
		public Transform transform { get { return hitCollider != null ? hitCollider.transform : null; } }
	}
}
