// Stand-in for the Unity engine (UnityEngine): Texture, an image's size.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int w;
		internal int h;

		public int width { get { return w; } }
		public int height { get { return h; } }
	}
}
