// Stand-in for the Unity engine (UnityEngine): Physics.Raycast against the enabled BoxColliders of active objects.
using System;

namespace UnityEngine
{
	public class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Object o in Object.FindObjectsOfType(typeof(BoxCollider)))
			{
				BoxCollider box = (BoxCollider)o;
				float t;
				if (box.enabled && Hit(box, ray, out t) && t <= distance)
				{
					distance = t;
					hitInfo.hitCollider = box;
					hitInfo.hitPoint = ray.GetPoint(t);
					hitInfo.hitDistance = t;
					found = true;
				}
			}
			return found;
		}

		// Slab test in the box's own space; t is the world distance along the ray.
		static bool Hit(BoxCollider box, Ray ray, out float t)
		{
			Transform tr = box.transform;
			Vector3 scale = Vector3.one;
			for (Transform p = tr; p != null; p = p.parent)
				scale = Vector3.Scale(scale, p.localScale);
			Quaternion inv = Quaternion.Inverse(tr.rotation);
			Vector3 o = inv * (ray.origin - tr.position);
			Vector3 d = inv * ray.direction;
			float[] os = { o.x / scale.x - box.center.x, o.y / scale.y - box.center.y, o.z / scale.z - box.center.z };
			float[] ds = { d.x / scale.x, d.y / scale.y, d.z / scale.z };
			float[] half = { Math.Abs(box.size.x) * 0.5f, Math.Abs(box.size.y) * 0.5f, Math.Abs(box.size.z) * 0.5f };
			float near = 0f, far = float.MaxValue;
			t = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (Math.Abs(os[i]) > half[i])
						return false;
					continue;
				}
				float a = (-half[i] - os[i]) / ds[i], b = (half[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
				if (near > far)
					return false;
			}
			t = near;
			return true;
		}
	}
}
