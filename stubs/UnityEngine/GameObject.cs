// Stand-in for the Unity engine (UnityEngine): GameObject, a named node holding components, active or not.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool self = true;
		internal bool asset;
		internal bool kept;
		Transform t;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			t = new Transform();
			Attach(t);
			Engine.objects.Add(this);
		}

		/// <summary>
		/// This stub accepts any string as a tag, unlike Unity, where setting a tag not defined in
		/// the project is an error.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public Transform transform { get { return t; } }

		public bool activeSelf { get { return self; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform p = t.parentTransform;
				return !destroyed && self && (p == null ? !asset : p.gameObject.activeInHierarchy);
			}
		}

		// Active in the tree regardless of being a loaded asset (used by the *InChildren lookups).
		internal bool activeChain { get { return self && (t.parentTransform == null || t.parentTransform.gameObject.activeChain); } }

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (self == value)
				return;
			self = value;
			Engine.RefreshTree(this);
		}

		public void SetActiveRecursively(bool state)
		{
			SetSelf(this, state);
			Engine.RefreshTree(this);
		}

		static void SetSelf(GameObject go, bool state)
		{
			go.self = state;
			foreach (Transform child in go.t.children)
				SetSelf(child.gameObject, state);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (!r.type.IsAbstract && GetComponent(r.type) == null)
					AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Engine.Refresh(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type || c.GetType().FullName == type)
					return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T)
					found.Add((T)c);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		// This object and its descendants, depth first, active ones only.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found) where T : Component
		{
			if (!go.activeChain)
				return;
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.t.children)
				Collect(child.gameObject, found);
		}

		// By name, or by path ("a/b", "/root/b"); active objects only.
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
			foreach (GameObject go in Engine.objects)
			{
				if (go.name != parts[0] || !go.activeInHierarchy || (rooted && go.t.parentTransform != null))
					continue;
				Transform found = parts.Length > 1 ? go.t.Find(parts[1]) : go.t;
				if (found != null && found.gameObject.activeInHierarchy)
					return found.gameObject;
			}
			return null;
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.SendMessage(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.SendMessage(this, methodName, value, true, options); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
	}
}
