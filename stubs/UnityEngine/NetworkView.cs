// Stand-in for the Unity engine (UnityEngine): NetworkView (legacy); RPCs go nowhere while offline.
namespace UnityEngine
{
	public sealed class NetworkView : Behaviour
	{
		NetworkViewID id;

		public NetworkViewID viewID { get { return id; } set { id = value; } }

		public void RPC(string name, RPCMode mode, params object[] args) { }
	}
}
