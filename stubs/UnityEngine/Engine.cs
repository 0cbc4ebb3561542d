// Stand-in for Unity's player loop: Engine.Frame() runs one frame (Start, FixedUpdate + physics, Update,
// Invoke, coroutines, LateUpdate, OnGUI, end-of-frame destroys); it also keeps the scene's objects,
// defers Awake/OnEnable while a layout or prefab builds, clones hierarchies for Instantiate and
// finds messages by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Simulates a Unity player loop. Each Frame call advances Time by a fixed step and then runs,
	/// in order: pending Start calls, as many FixedUpdate-plus-physics steps as fixed time has
	/// fallen behind, Update, due Invoke entries, resumed coroutines, LateUpdate, OnGUI,
	/// end-of-frame coroutines and due destroys, and finally any requested scene load. Messages are
	/// looked up by reflection, cached by type and name in s_methods, and called with the overload
	/// that fits their argument. Objects created while s_builds is non-empty have Awake and
	/// OnEnable held back until the outermost Build or Clone returns and Refresh walks their tree.
	/// Instantiate clones a hierarchy, then copies component fields with references inside the
	/// hierarchy remapped to their clones.
	/// </summary>
	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public static class Engine
	{
		/// <summary>
		/// Every frame advances time by exactly this step times Time.timeScale, whereas Unity's
		/// deltaTime follows the real time between frames; at timeScale 1, sixty frames make one
		/// second.
		/// </summary>
		public const float FrameStep = 1f / 60f;

		internal static List<GameObject> s_scene = new List<GameObject>();          // scene objects, creation order
		internal static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>(); // scene scripts, creation order
		static readonly List<bool> s_builds = new List<bool>();                       // build stack: true = prefab asset
		static int s_order;
		internal static bool s_inFrame;
		internal static string s_pendingScene;

		struct PendingDestroy { public Object obj; public float due; }
		static List<PendingDestroy> s_pendingDestroy = new List<PendingDestroy>();

		internal sealed class InvokeEntry
		{
			internal string method;
			internal float due;
			internal float repeat;
		}

		// True while a scene layout or a prefab is being built (Awake/OnEnable wait until it returns).
		internal static bool Building { get { return s_builds.Count > 0; } }
		static bool BuildingAsset { get { return s_builds.Count > 0 && s_builds[s_builds.Count - 1]; } }

		// ================= Objects =================

		internal static void RegisterGameObject(GameObject go)
		{
			go.m_order = ++s_order;
			go.m_isAsset = BuildingAsset;
			if (!go.m_isAsset) s_scene.Add(go);
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in s_scene.ToArray()) if (!go.m_destroyed) yield return go;
		}

		// Runs a build function with Awake/OnEnable deferred; asset = true builds prefab objects (outside the scene).
		internal static T Build<T>(Func<T> build, bool asset)
		{
			s_builds.Add(asset);
			T result;
			try { result = build(); }
			finally { s_builds.RemoveAt(s_builds.Count - 1); }
			if (!Building) ActivateAll();
			return result;
		}

		static void ActivateAll()
		{
			foreach (GameObject go in SceneObjects())
				if ((object)go.m_transform.m_parent == null) RefreshTree(go);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
				throw new ArgumentException("AddComponent: " + (type == null ? "null" : type.Name) + " is not a component type");
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(go.m_transform is RectTransform)) ReplaceTransform(go);
				return go.m_transform;
			}
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (t != null && (object)go.GetComponent(t) == null) AddComponent(go, t);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			go.m_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !go.m_isAsset) s_behaviours.Add(mb);
			if (c is Behaviour) Refresh((Behaviour)c);
			return c;
		}

		static void ReplaceTransform(GameObject go)
		{
			Transform old = go.m_transform;
			RectTransform rt = new RectTransform();
			rt.m_gameObject = go;
			rt.m_localPosition = old.m_localPosition;
			rt.m_localRotation = old.m_localRotation;
			rt.m_localScale = old.m_localScale;
			rt.m_parent = old.m_parent;
			if ((object)old.m_parent != null) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rt;
			rt.m_children = old.m_children;
			foreach (Transform c in rt.m_children) c.m_parent = rt;
			go.m_components[go.m_components.IndexOf(old)] = rt;
			go.m_transform = rt;
			old.m_destroyed = true;
		}

		// Brings a script's Awake / OnEnable / OnDisable up to date with its object's state.
		internal static void Refresh(Behaviour b)
		{
			AudioSource source = b as AudioSource;
			if ((object)source != null && !Building && !source.m_destroyed && !source.m_gameObject.m_isAsset)
			{
				// A source marked play-on-awake starts each time it comes on.
				bool on = source.isActiveAndEnabled;
				if (on && !source.m_on && source.playOnAwake) source.Play();
				source.m_on = on;
			}
			MonoBehaviour mb = b as MonoBehaviour;
			if ((object)mb == null || Building || mb.m_destroyed) return;
			GameObject go = mb.m_gameObject;
			if (go.m_isAsset) return;
			bool active = go.activeInHierarchy;
			if (active && !mb.m_awakened)
			{
				mb.m_awakened = true;
				Call(mb, "Awake");
				if (mb.m_destroyed) return;
				active = go.activeInHierarchy;
			}
			bool live = active && mb.m_enabled;
			if (live && !mb.m_live)
			{
				mb.m_live = true;
				Call(mb, "OnEnable");
			}
			else if (!live && mb.m_live)
			{
				mb.m_live = false;
				Call(mb, "OnDisable");
			}
			if (!active && mb.m_coroutines.Count > 0) mb.StopAllCoroutines();
		}

		internal static void RefreshTree(GameObject go)
		{
			if (Building || go.m_isAsset || go.m_destroyed) return;
			foreach (Component c in go.m_components.ToArray())
				if (c is Behaviour) Refresh((Behaviour)c);
			foreach (Transform child in go.m_transform.m_children.ToArray())
				RefreshTree(child.m_gameObject);
		}

		internal static GameObject FindGameObject(string name)
		{
			if (name == null) return null;
			if (name.IndexOf('/') >= 0)
			{
				bool rooted = name.StartsWith("/");
				string[] parts = name.Trim('/').Split(new char[] { '/' }, 2);
				foreach (GameObject go in SceneObjects())
				{
					if (go.m_name != parts[0] || !go.activeInHierarchy) continue;
					if (rooted && (object)go.m_transform.m_parent != null) continue;
					Transform t = parts.Length > 1 ? go.m_transform.Find(parts[1]) : go.m_transform;
					if ((object)t != null && t.m_gameObject.activeInHierarchy) return t.m_gameObject;
				}
				return null;
			}
			foreach (GameObject go in SceneObjects())
				if (go.m_name == name && go.activeInHierarchy) return go;
			return null;
		}

		internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				else foreach (Component c in go.m_components.ToArray())
						if (!c.m_destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		// ================= Messages =================

		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		static MethodInfo[] Methods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!s_methods.TryGetValue(type, out byName)) s_methods[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (!byName.TryGetValue(name, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
							list.Add(m);
				byName[name] = found = list.ToArray();
			}
			return found;
		}

		// Picks the overload for an argument: one parameter that takes it, else none.
		static MethodInfo Pick(MethodInfo[] methods, object arg, bool hasArg, out object[] args)
		{
			args = null;
			if (hasArg)
				foreach (MethodInfo m in methods)
				{
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 1 && (arg == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(arg)))
					{ args = new object[] { arg }; return m; }
				}
			foreach (MethodInfo m in methods)
				if (m.GetParameters().Length == 0) { args = new object[0]; return m; }
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 1 && (arg == null || p[0].ParameterType.IsInstanceOfType(arg)))
				{
					Type pt = p[0].ParameterType;
					args = new object[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
					return m;
				}
			}
			return null;
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args, string label)
		{
			try
			{
				return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				ReportException(mb, label, e);
				return null;
			}
		}

		internal static void ReportException(MonoBehaviour mb, string label, Exception e)
		{
			string msg = (e.Message ?? "").Replace("\r", " ").Replace("\n", " ");
			string where = "";
			if (e.StackTrace != null)
			{
				string first = e.StackTrace.Split('\n')[0].Trim();
				if (first.Length > 0) where = " (" + first + ")";
			}
			// An exception from a message or coroutine becomes a single line on standard error,
			// giving the script type, the label, the exception type, the message and the first
			// stack frame; Unity instead logs it to its own console with the full trace.
			Console.Error.WriteLine("Exception in " + mb.GetType().Name + "." + label + ": " + e.GetType().Name + ": " + msg + where);
		}

		// Calls a player-loop message (no argument) if the script has it; a coroutine message starts as a coroutine.
		internal static bool Call(MonoBehaviour mb, string message)
		{
			return CallWith(mb, message, null, false);
		}

		static bool CallWith(MonoBehaviour mb, string message, object arg, bool hasArg)
		{
			MethodInfo[] ms = Methods(mb.GetType(), message);
			if (ms.Length == 0) return false;
			object[] args;
			MethodInfo m = Pick(ms, arg, hasArg, out args);
			if (m == null) return false;
			object r = Invoke(mb, m, args, message);
			IEnumerator e = r as IEnumerator;
			if (e != null && !mb.m_destroyed) StartCoroutine(mb, e, message);
			return true;
		}

		// Calls a named method (Invoke, StartCoroutine(string)) and returns what it returned.
		internal static object CallNamed(MonoBehaviour mb, string methodName, object value, bool hasArg)
		{
			MethodInfo[] ms = Methods(mb.GetType(), methodName);
			object[] args = null;
			MethodInfo m = ms.Length == 0 ? null : Pick(ms, value, hasArg && value != null, out args);
			if (m == null)
			{
				Console.Error.WriteLine("Trying to call method " + mb.GetType().Name + "." + methodName + " which does not exist");
				return null;
			}
			return Invoke(mb, m, args, methodName);
		}

		// SendMessage: every script on the object (disabled ones too); nothing on an inactive object.
		internal static bool SendTo(GameObject go, string methodName, object value)
		{
			if (!go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_destroyed) continue;
				if (CallWith(mb, methodName, value, value != null)) received = true;
			}
			return received;
		}

		// Physics messages go to scripts that have run Awake, enabled or not.
		internal static void SendPhysics(GameObject go, string message, object arg)
		{
			if (go.m_destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && !mb.m_destroyed && mb.m_awakened) CallWith(mb, message, arg, true);
			}
		}

		// ================= Invoke =================

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			InvokeEntry e = new InvokeEntry();
			e.method = method;
			e.due = Time.s_time + time;
			e.repeat = repeat;
			mb.m_invokes.Add(e);
		}

		static void RunInvokes(MonoBehaviour[] list)
		{
			foreach (MonoBehaviour mb in list)
			{
				if (mb.m_destroyed || mb.m_invokes.Count == 0) continue;
				foreach (InvokeEntry e in mb.m_invokes.ToArray())
				{
					if (mb.m_destroyed) break;
					if (!mb.m_invokes.Contains(e) || Time.s_time + 1e-5f < e.due) continue;
					if (e.repeat < 0f) mb.m_invokes.Remove(e);
					else e.due += Math.Max(e.repeat, 1e-4f);
					CallNamed(mb, e.method, null, false);
				}
			}
		}

		// ================= Coroutines =================

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!mb.m_gameObject.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_owner = mb;
			co.m_methodName = methodName;
			co.m_stack.Push(routine);
			mb.m_coroutines.Add(co);
			Step(co);
			return co;
		}

		static string RoutineName(Coroutine co, IEnumerator e)
		{
			if (co.m_methodName != null) return co.m_methodName;
			string n = e.GetType().Name;
			int a = n.IndexOf('<'), b = n.IndexOf('>');
			return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n;
		}

		static void Step(Coroutine co)
		{
			while (!co.m_done && co.m_stack.Count > 0)
			{
				IEnumerator top = co.m_stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex)
				{
					ReportException(co.m_owner, RoutineName(co, top), ex);
					co.Stop();
					return;
				}
				if (co.m_done) return;
				if (!more)
				{
					co.m_stack.Pop();
					if (co.m_stack.Count == 0) { co.Stop(); return; }
					continue;
				}
				object y = top.Current;
				co.m_frame = Time.s_frameCount;
				if (y is IEnumerator) { co.m_stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) { co.m_wait = Coroutine.Wait.Seconds; co.m_until = Time.s_time + ((WaitForSeconds)y).m_Seconds; return; }
				if (y is WaitForEndOfFrame) { co.m_wait = Coroutine.Wait.EndOfFrame; return; }
				if (y is Coroutine) { co.m_wait = Coroutine.Wait.Other; co.m_other = (Coroutine)y; return; }
				co.m_wait = Coroutine.Wait.NextFrame;
				return;
			}
		}

		static void RunCoroutines(MonoBehaviour[] list, bool endOfFrame)
		{
			foreach (MonoBehaviour mb in list)
			{
				if (mb.m_destroyed || mb.m_coroutines.Count == 0) continue;
				foreach (Coroutine co in mb.m_coroutines.ToArray())
				{
					if (co.m_done || mb.m_destroyed) continue;
					bool ready;
					if (endOfFrame) ready = co.m_wait == Coroutine.Wait.EndOfFrame;
					else switch (co.m_wait)
						{
							case Coroutine.Wait.NextFrame: ready = co.m_frame < Time.s_frameCount; break;
							case Coroutine.Wait.Seconds: ready = Time.s_time + 1e-5f >= co.m_until; break;
							case Coroutine.Wait.Other: ready = co.m_other == null || co.m_other.m_done; break;
							default: ready = false; break;
						}
					if (ready) Step(co);
				}
			}
		}

		// ================= Destroy =================

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (obj is Transform) { Console.Error.WriteLine("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
			PendingDestroy p;
			p.obj = obj;
			p.due = Time.s_time + Math.Max(0f, t);
			s_pendingDestroy.Add(p);
		}

		static void RunDestroys()
		{
			if (s_pendingDestroy.Count == 0) return;
			List<PendingDestroy> now = new List<PendingDestroy>();
			s_pendingDestroy.RemoveAll(p => { if (p.due <= Time.s_time + 1e-5f) { now.Add(p); return true; } return false; });
			foreach (PendingDestroy p in now) if (!p.obj.m_destroyed) DestroyNow(p.obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			if (obj is Transform) { Console.Error.WriteLine("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
			GameObject go = obj as GameObject;
			if ((object)go != null) { DestroyGameObject(go); return; }
			Component c = obj as Component;
			if ((object)c != null) { DestroyComponent(c); return; }
			obj.m_destroyed = true;
		}

		static void CollectTree(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform t in go.m_transform.m_children.ToArray()) CollectTree(t.m_gameObject, into);
		}

		static void DestroyGameObject(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			CollectTree(root, all);
			foreach (GameObject g in all)
				foreach (Component c in g.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb != null && mb.m_live && !mb.m_destroyed) { mb.m_live = false; Call(mb, "OnDisable"); }
				}
			foreach (GameObject g in all)
				foreach (Component c in g.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb != null && mb.m_awakened && !mb.m_destroyed) Call(mb, "OnDestroy");
				}
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_components)
				{
					c.m_destroyed = true;
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb != null) { mb.m_coroutines.Clear(); mb.m_invokes.Clear(); }
				}
				g.m_destroyed = true;
			}
			Transform p = root.m_transform.m_parent;
			if ((object)p != null) { p.m_children.Remove(root.m_transform); root.m_transform.m_parent = null; }
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				if (mb.m_live) { mb.m_live = false; Call(mb, "OnDisable"); }
				if (mb.m_awakened) Call(mb, "OnDestroy");
				mb.m_coroutines.Clear();
				mb.m_invokes.Clear();
			}
			c.m_destroyed = true;
			c.m_gameObject.m_components.Remove(c);
		}

		static void Compact()
		{
			s_scene.RemoveAll(g => g.m_destroyed);
			s_behaviours.RemoveAll(b => b.m_destroyed);
		}

		// ================= Instantiate =================

		static bool IsEngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
		}

		internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation, bool worldSpace)
		{
			if ((object)original == null || original.m_destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if ((object)src == null && original is Component) src = ((Component)original).m_gameObject;
			if ((object)src == null) return original.CloneAsset();

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone;
			s_builds.Add(BuildingAsset);
			try
			{
				clone = CloneTree(src, map);
				clone.m_name = src.m_name + "(Clone)";
				Transform ct = clone.m_transform, st = src.m_transform;
				if ((object)parent != null)
				{
					ct.SetParent(parent, false);
					if (worldSpace) { ct.position = st.position; ct.rotation = st.rotation; }
				}
				else if ((object)st.m_parent != null)
				{
					ct.m_localPosition = st.position;
					ct.m_localRotation = st.rotation;
				}
				if (place) { ct.position = position; ct.rotation = rotation; }
				Dictionary<object, object> copied = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				foreach (KeyValuePair<Object, Object> kv in map)
					if (kv.Key is Component) CopyFields((Component)kv.Key, (Component)kv.Value, map, copied);
			}
			finally { s_builds.RemoveAt(s_builds.Count - 1); }
			if (!Building) RefreshTree(clone);
			Object result;
			return map.TryGetValue(original, out result) ? result : clone;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = src.m_transform is RectTransform ? new GameObject(src.m_name, typeof(RectTransform)) : new GameObject(src.m_name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.m_activeSelf = src.m_activeSelf;
			map[src] = go;
			map[src.m_transform] = go.m_transform;
			Transform t = go.m_transform, s = src.m_transform;
			t.m_localPosition = s.m_localPosition;
			t.m_localRotation = s.m_localRotation;
			t.m_localScale = s.m_localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_gameObject = go;
				go.m_components.Add(n);
				if (n is MonoBehaviour && !go.m_isAsset) s_behaviours.Add((MonoBehaviour)n);
				map[c] = n;
			}
			foreach (Transform child in s.m_children)
			{
				GameObject cc = CloneTree(child.m_gameObject, map);
				cc.m_transform.m_parent = t;
				t.m_children.Add(cc.m_transform);
			}
			return go;
		}

		// Copies a component's fields (engine base classes' state excepted). Delegates and collections other
		// than arrays and List<> are not serialized by Unity: the clone keeps what its constructor made.
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map, Dictionary<object, object> copied)
		{
			if (src is Behaviour) ((Behaviour)dst).m_enabled = ((Behaviour)src).m_enabled;
			// Every instance field declared in the script's class and in its bases above the
			// engine types is copied, including private fields without SerializeField; Unity's
			// Instantiate copies only serialized fields and leaves the others as the constructor
			// set them.
			for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(src);
					if (v is Delegate) continue;
					if (v != null && !(v is Array) && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() != typeof(List<>) && v is IEnumerable) continue;
					f.SetValue(dst, Remap(v, map, copied));
				}
		}

		static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		// Objects inside the cloned hierarchy become their clones; arrays and lists are copied; values that Unity
		// serializes by value (engine helpers such as UnityEvent or GUIStyle, [Serializable] classes, and the
		// closures behind listeners) are copied too, so that listeners point at the clone's components.
		static object Remap(object v, Dictionary<Object, Object> map, Dictionary<object, object> copied)
		{
			if (v == null) return null;
			Object o = v as Object;
			if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type type = v.GetType();
			if (v is string || type.IsValueType) return v;
			object done;
			if (copied.TryGetValue(v, out done)) return done;
			Array arr = v as Array;
			if (arr != null)
			{
				Array copy = (Array)arr.Clone();
				copied[v] = copy;
				if (arr.Rank == 1 && !type.GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map, copied), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				copied[v] = list;
				foreach (object item in (IList)v) list.Add(Remap(item, map, copied));
				return list;
			}
			Delegate d = v as Delegate;
			if (d != null)
			{
				Delegate[] parts = d.GetInvocationList();
				if (parts.Length > 1)
				{
					Delegate all = null;
					foreach (Delegate p in parts) all = Delegate.Combine(all, (Delegate)Remap(p, map, copied));
					return all;
				}
				object target = Remap(d.Target, map, copied);
				return ReferenceEquals(target, d.Target) ? d : Delegate.CreateDelegate(type, target, d.Method);
			}
			bool byValue = type.Assembly == typeof(Object).Assembly || type.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)
				|| (type.IsDefined(typeof(SerializableAttribute), false) && !type.FullName.StartsWith("System."));
			if (!byValue) return v;
			object c = s_memberwiseClone.Invoke(v, null);
			copied[v] = c;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(c, Remap(f.GetValue(v), map, copied));
			return c;
		}

		// ================= Player loop =================

		/// <summary>Runs one frame of 1/60 s (scaled by Time.timeScale).</summary>
		public static void Frame()
		{
			if (s_inFrame) throw new InvalidOperationException("Engine.Frame called inside a frame");
			s_inFrame = true;
			try
			{
				GUI.BeginFrame();
				Time.s_frameCount++;
				Time.s_unscaledTime += FrameStep;
				Time.s_deltaTime = FrameStep * Time.timeScale;
				Time.s_time += Time.s_deltaTime;

				RunStarts();
				float fdt = Time.fixedDeltaTime;
				while (fdt > 0f && Time.s_fixedTime + fdt <= Time.s_time + 1e-5f)
				{
					Time.s_fixedTime += fdt;
					Time.s_inFixedStep = true;
					try
					{
						foreach (MonoBehaviour mb in s_behaviours.ToArray())
							if (mb.m_live && mb.m_started && !mb.m_destroyed) Call(mb, "FixedUpdate");
						Physics.Simulate(fdt);
					}
					finally { Time.s_inFixedStep = false; }
				}

				RunStarts();
				MonoBehaviour[] list = s_behaviours.ToArray();
				foreach (MonoBehaviour mb in list)
					if (mb.m_live && mb.m_started && !mb.m_destroyed) Call(mb, "Update");
				list = s_behaviours.ToArray();
				RunInvokes(list);
				RunCoroutines(list, false);
				foreach (MonoBehaviour mb in s_behaviours.ToArray())
					if (mb.m_live && mb.m_started && !mb.m_destroyed) Call(mb, "LateUpdate");
				// OnGUI runs once a frame here, whereas Unity calls it at least twice per frame,
				// for its layout and repaint events.
				foreach (MonoBehaviour mb in s_behaviours.ToArray())
					if (mb.m_live && mb.m_started && !mb.m_destroyed) Call(mb, "OnGUI");
				RunCoroutines(s_behaviours.ToArray(), true);
				RunDestroys();
				Compact();
			}
			finally { s_inFrame = false; }
			if (s_pendingScene != null)
			{
				string scene = s_pendingScene;
				s_pendingScene = null;
				SceneManager.LoadNow(scene);
			}
			Input.EndFrame();
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb.m_live && !mb.m_started && !mb.m_destroyed)
				{
					mb.m_started = true;
					Call(mb, "Start");
				}
		}

		// Destroys the scene's objects (all, or all but the DontDestroyOnLoad ones).
		internal static void ClearScene(bool keepDontDestroy)
		{
			foreach (GameObject go in SceneObjects())
				if ((object)go.m_transform.m_parent == null && !(keepDontDestroy && go.m_dontDestroy)) DestroyNow(go);
			s_pendingDestroy.RemoveAll(p => p.obj.m_destroyed);
			Compact();
		}

		/// <summary>Destroys everything (scene objects and loaded prefabs) and resets Time and Random (for tests).</summary>
		public static void Reset()
		{
			ClearScene(false);
			s_pendingDestroy.Clear();
			s_pendingScene = null;
			s_builds.Clear();
			Resources.Reset();
			SceneManager.Reset();
			Physics.Reset();
			Time.Reset();
			Random.Reset();
		}
	}
}
