// Stand-in for the Unity engine (UnityEngine.Events): UnityAction; src imports the namespace (AdManager.cs) but uses nothing from it.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
