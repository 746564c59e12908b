// Stand-in for the Unity engine (UnityEngine): NetworkViewID, a network view's id (unassigned offline).
namespace UnityEngine
{
	public struct NetworkViewID
	{
		public static NetworkViewID unassigned { get { return new NetworkViewID(); } }

		public override string ToString() { return "ViewID 0 Unassigned"; }
	}
}
