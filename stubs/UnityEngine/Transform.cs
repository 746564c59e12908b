// Stand-in for the Unity engine (UnityEngine): Transform, the hierarchy with local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 localEulerAngles
		{
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		/// <summary>
		/// lossyScale, TransformPoint, InverseTransformPoint and root are internal here, while
		/// Unity makes them public.
		/// </summary>
		internal Vector3 lossyScale { get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); } }

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 d = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0f ? 0f : d.x / s.x, s.y == 0f ? 0f : d.y / s.y, s.z == 0f ? 0f : d.z / s.z);
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		// Setting it turns the transform to look along the direction, world up kept up.
		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set
			{
				Vector3 f = value.normalized;
				float yaw = (float)Math.Atan2(f.x, f.z) * Mathf.Rad2Deg;
				float pitch = -(float)Math.Asin(Mathf.Clamp(f.y, -1f, 1f)) * Mathf.Rad2Deg;
				rotation = Quaternion.Euler(new Vector3(pitch, yaw, 0f));
			}
		}

		// Rotates about the axis (world space) through its own position; this obsolete form takes radians.
		public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation; }

		internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		// World position, rotation and scale are kept.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if ((object)value == parentTransform)
					return;
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScl = new Vector3(ps.x == 0f ? s.x : s.x / ps.x, ps.y == 0f ? s.y : s.y / ps.y, ps.z == 0f ? s.z : s.z / ps.z);
				Engine.RefreshTree(gameObject);
			}
		}

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException, while Unity throws
		/// UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		// A child by name, or a descendant by path ("a/b/c"); inactive ones too.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.gameObject.name == part)
					{
						next = c;
						break;
					}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
