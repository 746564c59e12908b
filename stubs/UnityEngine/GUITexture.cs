// Stand-in for the Unity engine (UnityEngine): GUITexture, a screen-space image placed by its transform (0..1) and pixelInset.
namespace UnityEngine
{
	public sealed class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		public Rect pixelInset;

		// Screen point (pixels, y up) inside the image.
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			Rect r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			return enabled && r.Contains(new Vector2(screenPosition.x, screenPosition.y));
		}
	}
}
