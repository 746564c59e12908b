// Stand-in for the Unity engine (UnityEngine): Camera, a perspective view used for screen and world points; renders nothing.
using System;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public int cullingMask = -1;

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.tag == "MainCamera")
						return c;
				}
				return null;
			}
		}

		// Pixels of half the screen height per unit at distance 1.
		float Scale { get { return Screen.height * 0.5f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		// Pixels (y up) and, in z, the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float z = Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
			return new Vector3(Screen.width * 0.5f + p.x / z * Scale, Screen.height * 0.5f + p.y / z * Scale, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 d = new Vector3((position.x - Screen.width * 0.5f) / Scale, (position.y - Screen.height * 0.5f) / Scale, 1f);
			return new Ray(transform.position, transform.rotation * d);
		}
	}
}
