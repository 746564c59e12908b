// Stand-in for the Unity engine (UnityEngine): CharacterController; Move moves the transform freely (nothing blocks it).
namespace UnityEngine
{
	public sealed class CharacterController : Collider
	{
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			return CollisionFlags.None;
		}
	}
}
