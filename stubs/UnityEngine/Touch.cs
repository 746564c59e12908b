// Stand-in for the Unity engine (UnityEngine): Touch, one finger on the screen (made by the host).
namespace UnityEngine
{
	public struct Touch
	{
		int id;
		Vector2 pos;
		TouchPhase ph;
		internal Vector2 delta;

		public Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			id = fingerId;
			pos = position;
			ph = phase;
			delta = Vector2.zero;
		}

		public int fingerId { get { return id; } }
		public Vector2 position { get { return pos; } }
		public TouchPhase phase { get { return ph; } }
		public Vector2 deltaPosition { get { return delta; } }
	}
}
