// Stand-in for the Unity engine (UnityEngine): the small engine enums (keys, touches, text, textures, animation, network, collisions).
namespace UnityEngine
{
	/// <summary>
	/// Only a few of Unity's key codes are defined here; the ones given keep Unity's numbers.
	/// </summary>
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		RightShift = 303, LeftShift = 304,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
}
