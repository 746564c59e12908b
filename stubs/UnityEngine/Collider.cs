// Stand-in for the Unity engine (UnityEngine): Collider, a shape that can be switched off; no physics is simulated.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}
}
