// Stand-in for the Unity engine (UnityEngine): Screen, the player window's size (1024x768 unless set).
namespace UnityEngine
{
	public sealed class Screen
	{
		static int w = 1024, h = 768;

		public static int width { get { return w; } }
		public static int height { get { return h; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			w = width;
			h = height;
		}
	}
}
