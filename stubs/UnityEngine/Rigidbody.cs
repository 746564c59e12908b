// Stand-in for the Unity engine (UnityEngine): Rigidbody, velocities and gravity as state; nothing is simulated.
namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
	}
}
