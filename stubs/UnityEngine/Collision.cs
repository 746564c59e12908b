// Stand-in for the Unity engine (UnityEngine): Collision, what a script's OnCollisionEnter is told (made by the host).
namespace UnityEngine
{
	public class Collision
	{
		readonly Collider other;

		public Collision(Collider collider)
		{
			other = collider;
		}

		public Collider collider { get { return other; } }
		public GameObject gameObject { get { return other != null ? other.gameObject : null; } }
		public Transform transform { get { return other != null ? other.transform : null; } }
	}
}
