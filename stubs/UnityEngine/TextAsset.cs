// Stand-in for the Unity engine (UnityEngine): TextAsset, a text or bytes file read by Resources.Load.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get; internal set; }
	}
}
