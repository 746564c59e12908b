// Stand-in for the Unity engine (UnityEngine): the player loop (scene objects, script callbacks, coroutines, invokes, destroys, level loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<MonoBehaviour, string>> invokes = new List<KeyValuePair<MonoBehaviour, string>>();
		static List<float> invokeTimes = new List<float>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool inFrame, loading;
		static string pendingLevel;
		static int pendingIndex;
		static float fixedTime;

		internal static void Clear()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			invokeTimes.Clear();
			destroys.Clear();
			inFrame = loading = false;
			pendingLevel = null;
			fixedTime = 0f;
		}

		// One frame of Unity's loop.
		internal static void Frame(float dt)
		{
			inFrame = true;
			Input.NextFrame();
			Time.frameCount++;
			Time.realClock += dt;
			// Unity clamps deltaTime by Time.maximumDeltaTime. Here a long frame's dt is used in
			// full and only scaled by Time.timeScale.
			Time.deltaTime = dt * Time.timeScale;
			RunDestroys();
			Time.clock += Time.deltaTime;
			StartPending();
			// Runs every fixed step that fits into the elapsed game time. Unlike Unity, nothing
			// caps the count, so one long frame can run many FixedUpdate calls.
			while (Time.fixedDeltaTime > 0f && fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				fixedTime += Time.fixedDeltaTime;
				float d = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Time.deltaTime = d;
			}
			StartPending();
			Each("Update");
			RunCoroutines(false);
			RunInvokes();
			Each("LateUpdate");
			GUI.BeginPass();
			// Called once per frame here. Unity calls OnGUI at least twice per frame, for a layout
			// and a repaint event, and again for each input event.
			Each("OnGUI");
			GUI.EndPass();
			RunCoroutines(true);
			RunDestroys();
			inFrame = false;
			LoadPending();
		}

		// Destroys that are due; also before a frame, for those asked between frames (as in a scene's Awake).
		static void RunDestroys()
		{
			for (int i = 0; i < destroys.Count; i++)
				if (destroys[i].Value <= Time.time)
				{
					Object o = destroys[i].Key;
					destroys.RemoveAt(i--);
					DestroyNow(o);
				}
		}

		// Every component of the scene, in creation order, taken before any callback runs.
		static List<Component> Snapshot()
		{
			List<Component> all = new List<Component>();
			foreach (GameObject go in objects)
				all.AddRange(go.components);
			return all;
		}

		static void StartPending()
		{
			foreach (Component c in Snapshot())
				if (c.live && !c.started && !c.destroyed)
				{
					c.started = true;
					Call(c, "Start");
				}
		}

		internal static void Each(string message, params object[] args)
		{
			foreach (Component c in Snapshot())
				if (c.live && c.started && !c.destroyed)
					Call(c, message, args);
		}

		// Brings a component's Awake/OnEnable/OnDisable state in line with its object and its enabled flag.
		internal static void Refresh(Component c)
		{
			if (c.destroyed || c.gameObject == null)
				return;
			bool active = c.gameObject.activeInHierarchy;
			if (active && !c.awake)
			{
				c.awake = true;
				Call(c, "Awake");
			}
			Behaviour b = c as Behaviour;
			bool on = active && !c.destroyed && (b == null || b.enabled);
			if (on != c.live)
			{
				c.live = on;
				Call(c, on ? "OnEnable" : "OnDisable");
			}
			if (!active)
				StopCoroutines(c, null);
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				Refresh(c);
			foreach (Transform t in go.transform.children.ToArray())
				RefreshTree(t.gameObject);
		}

		// An instance method by name and parameter count, public or private, on the type or its bases.
		internal static MethodInfo Method(Type type, string name, int count)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name, count), out m))
				return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length == count)
					{
						m = x;
						break;
					}
			methods[(type, name, count)] = m;
			return m;
		}

		internal static object Call(Component c, string name, params object[] args)
		{
			MethodInfo m = Method(c.GetType(), name, args.Length);
			return m == null ? null : Run(c, m, args);
		}

		// Calls a script method as Unity does: an exception is logged, an IEnumerator result starts a coroutine.
		internal static object Run(Component c, MethodInfo m, object[] args)
		{
			object r;
			try
			{
				r = m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
			IEnumerator routine = r as IEnumerator;
			MonoBehaviour mb = c as MonoBehaviour;
			if (routine != null && mb != null)
				return StartCoroutine(mb, routine, m.Name);
			return r;
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (!go.activeInHierarchy)
				return;
			bool found = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed)
					continue;
				MethodInfo one = Method(c.GetType(), name, 1);
				MethodInfo none = Method(c.GetType(), name, 0);
				if (one != null && hasValue)
				{
					Type p = one.GetParameters()[0].ParameterType;
					if (value == null ? p.IsValueType : !p.IsInstanceOfType(value))
						one = null;
				}
				if (one != null && (hasValue || none == null))
				{
					Type p = one.GetParameters()[0].ParameterType;
					Run(c, one, new object[] { hasValue || !p.IsValueType ? value : Activator.CreateInstance(p) });
				}
				else if (none != null)
					Run(c, none, new object[0]);
				else
					continue;
				found = true;
			}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null)
				return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.name = name;
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, object value, bool hasValue)
		{
			MethodInfo m = Method(owner.GetType(), name, 1);
			if (m == null || !hasValue)
				m = Method(owner.GetType(), name, 0) ?? m;
			if (m == null)
			{
				Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { value };
			return Run(owner, m, args) as Coroutine;
		}

		// Stops the owner's coroutines (those started by that name when a name is given).
		internal static void StopCoroutines(Component owner, string name)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)owner && (name == null || co.name == name))
					co.done = true;
		}

		// Runs a coroutine until its next wait.
		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator e = co.stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (Exception x)
				{
					Debug.LogException(x);
					co.done = true;
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					co.done = co.stack.Count == 0;
					continue;
				}
				object current = e.Current;
				IEnumerator nested = current as IEnumerator;
				if (nested != null)
				{
					co.stack.Push(nested);
					continue;
				}
				co.wait = current;
				co.frame = Time.frameCount;
				WaitForSeconds w = current as WaitForSeconds;
				if (w != null)
					co.until = Time.time + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.wait;
			if (w is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame)
				return false;
			if (w is WaitForSeconds)
				return Time.time >= co.until;
			Coroutine nested = w as Coroutine;
			if (nested != null)
				return nested.done;
			PropertyInfo isDone = w == null ? null : w.GetType().GetProperty("isDone");
			if (isDone != null && isDone.PropertyType == typeof(bool))
				return (bool)isDone.GetValue(w, null);
			return Time.frameCount > co.frame;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner.destroyed)
					co.done = true;
				if (!co.done && Ready(co, endOfFrame))
					Step(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		internal static void Invoke(MonoBehaviour owner, string name, float delay)
		{
			invokes.Add(new KeyValuePair<MonoBehaviour, string>(owner, name));
			invokeTimes.Add(Time.time + delay);
		}

		static void RunInvokes()
		{
			for (int i = 0; i < invokes.Count; i++)
				if (invokeTimes[i] <= Time.time)
				{
					MonoBehaviour owner = invokes[i].Key;
					string name = invokes[i].Value;
					invokes.RemoveAt(i);
					invokeTimes.RemoveAt(i--);
					if (!owner.destroyed)
						Call(owner, name);
				}
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj != null)
				destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				foreach (Component k in go.components.ToArray())
					if (!(k is Transform))
						DestroyNow(k);
				foreach (Transform t in go.transform.children.ToArray())
					DestroyNow(t.gameObject);
				Transform p = go.transform.parent;
				if (p != null)
					p.children.Remove(go.transform);
				go.transform.destroyed = true;
				objects.Remove(go);
			}
			else if (c is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
				return;
			}
			else if (c != null)
			{
				if (c.live)
				{
					c.live = false;
					Call(c, "OnDisable");
				}
				if (c.awake)
					Call(c, "OnDestroy");
				StopCoroutines(c, null);
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		internal static void LoadLevel(string name, int index)
		{
			pendingLevel = name;
			pendingIndex = index;
			if (!inFrame && !loading)
				LoadPending();
		}

		// Ends the scene's objects but the kept ones, builds the named scene and sends OnLevelWasLoaded (with the level or without).
		static void LoadPending()
		{
			while (pendingLevel != null)
			{
				string name = pendingLevel;
				int index = pendingIndex;
				pendingLevel = null;
				loading = true;
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent == null && !go.kept)
						DestroyNow(go);
				Application.loadedLevelName = name;
				Application.loadedLevel = index;
				Action build;
				if (Host.Scenes.TryGetValue(name, out build))
					build();
				foreach (Component c in Snapshot())
					if (c.live && !c.destroyed)
						Call(c, "OnLevelWasLoaded", Method(c.GetType(), "OnLevelWasLoaded", 1) != null ? new object[] { index } : new object[0]);
				RunDestroys();
				loading = false;
			}
		}

		// Instantiate: a GameObject tree is copied with its components, references into the tree pointing into the copy.
		internal static Object Clone(Object original)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject;
			Component part = original as Component;
			if (source == null && part != null)
				source = part.gameObject;
			if (source == null)
			{
				Object copy = original.Copy();
				copy.name = original.name + "(Clone)";
				map[original] = copy;
				CopyFields(copy, map);
				return copy;
			}
			List<Component> made = new List<Component>();
			GameObject root = CloneTree(source, null, map, made);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = source.transform.position;
			root.transform.localRotation = source.transform.rotation;
			foreach (Component c in made)
				CopyFields(c, map);
			RefreshTree(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> made)
		{
			GameObject go = new GameObject(source.name);
			go.self = source.self;
			go.tag = source.tag;
			Transform t = go.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			if (parent != null)
			{
				t.parentTransform = parent;
				parent.children.Add(t);
			}
			map[source] = go;
			map[source.transform] = t;
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component k = (Component)c.Copy();
					k.awake = k.started = k.live = false;
					go.Attach(k);
					map[c] = k;
					made.Add(k);
				}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, t, map, made);
			return go;
		}

		static bool EngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(object);
		}

		// Copies a clone's field values as Unity's serializer would: lists, arrays and serializable classes anew, engine objects remapped.
		// A game script's field Unity does not serialize gets a newly made object's value; stand-ins (engine, plug-ins) keep all theirs.
		static void CopyFields(object o, Dictionary<object, object> map)
		{
			object fresh = null;
			for (Type t = o.GetType(); t != null && !EngineBase(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (t.Assembly.GetName().Name != "Assembly-CSharp" || Kept(f))
						f.SetValue(o, CopyValue(f.GetValue(o), map));
					else
						f.SetValue(o, f.GetValue(fresh = fresh ?? Resources.New(o.GetType())));
		}

		// A public or [SerializeField] field of a type Unity serializes: value, string, engine object or [Serializable] class, or an array or List of one.
		static bool Kept(FieldInfo f)
		{
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) ? f.FieldType.GetGenericArguments()[0] : f.FieldType;
			return Resources.Serialized(f) && (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsSerializable && !t.IsAbstract && !t.IsGenericType && t.Assembly != typeof(object).Assembly);
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			// A null value stays null in the clone. Unity's serializer has no null for a custom
			// [Serializable] class field, so it would give such a field a new instance.
			if (v == null)
				return null;
			object done;
			// Through this map, every reference to one array, list or serializable object shares a
			// single copy. Without [SerializeReference], Unity gives each serialized field its own
			// separate copy.
			if (map.TryGetValue(v, out done))
				return done;
			Type t = v.GetType();
			if (v is Object || t.IsValueType || v is string || v is Delegate)
				return v;
			Array a = v as Array;
			if (a != null)
			{
				Array b = (Array)a.Clone();
				map[v] = b;
				Type e = t.GetElementType();
				if (!e.IsValueType && e != typeof(string))
					for (int i = 0; i < b.Length; i++)
						b.SetValue(CopyValue(a.GetValue(i), map), i);
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				map[v] = l;
				foreach (object x in (IList)v)
					l.Add(CopyValue(x, map));
				return l;
			}
			if (!t.IsSerializable || t.Assembly == typeof(object).Assembly)
				return v;
			object k = memberwiseClone.Invoke(v, null);
			map[v] = k;
			CopyFields(k, map);
			return k;
		}
	}
}
