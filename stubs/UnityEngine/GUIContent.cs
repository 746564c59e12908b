// Stand-in for the Unity engine (UnityEngine): GUIContent, a control's text.
namespace UnityEngine
{
	public sealed class GUIContent
	{
		public string text;

		public GUIContent(string text)
		{
			this.text = text;
		}
	}
}
