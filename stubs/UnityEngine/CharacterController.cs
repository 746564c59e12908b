// Stand-in for the Unity engine (UnityEngine): CharacterController; Move moves the transform, and a move down stops on the box collider below it.
namespace UnityEngine
{
	public sealed class CharacterController : Collider
	{
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += new Vector3(motion.x, 0f, motion.z);
			RaycastHit hit;
			if (motion.y < 0f && Physics.Raycast(new Ray(transform.position, -Vector3.up), out hit, -motion.y))
			{
				transform.position = hit.point;
				return CollisionFlags.Below;
			}
			transform.position += new Vector3(0f, motion.y, 0f);
			return CollisionFlags.None;
		}
	}
}
