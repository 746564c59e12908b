// Stand-in for the Unity engine (UnityEngine): Network (legacy); always offline, neither client nor server.
namespace UnityEngine
{
	public sealed class Network
	{
		public static bool isClient { get { return false; } }
		public static bool isServer { get { return false; } }

		// Offline, the object is simply destroyed.
		public static void Destroy(GameObject gameObject)
		{
			Object.Destroy(gameObject);
		}

		public static void RemoveRPCs(NetworkViewID viewID) { }
	}
}
