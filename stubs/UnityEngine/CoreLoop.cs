// Stand-in for the Unity engine's runtime inside: the scene's objects, component lifecycle (Awake, OnEnable, Start,
// OnDisable, OnDestroy), Instantiate, Destroy, scene switches, and the blank objects that stand in for scene content.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal enum Msg { Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit, OnGUI }

	internal static partial class Core
	{
		internal static readonly List<GameObject> Roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<AsyncOperation> Loads = new List<AsyncOperation>();
		static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
		internal static bool BuildingAsset;
		internal static Action<int> BuildScene;
		internal static Func<string, GameObject> BuildPrefab;

		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, MethodInfo[]> s_Messages = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<Type, FieldInfo[]> s_Serialized = new Dictionary<Type, FieldInfo[]>();

		internal static void Reset()
		{
			Roots.Clear(); Behaviours.Clear(); Loads.Clear(); s_Destroys.Clear(); Coroutines.Clear(); Invokes.Clear();
			BuildingAsset = false;
		}

		// ---- messages ----

		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		// A script's own method by name (any access, base classes too), as Unity finds messages, Invoke and coroutines.
		internal static MethodInfo FindMethod(Type type, string name, int maxParams)
		{
			string key = type.AssemblyQualifiedName + ":" + name + ":" + maxParams;
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Declared))
					if (m.Name == name && m.GetParameters().Length <= maxParams) { found = m; break; }
			return s_Methods[key] = found;
		}

		static MethodInfo Message(Type t, Msg m)
		{
			MethodInfo[] all;
			if (!s_Messages.TryGetValue(t, out all))
			{
				string[] names = Enum.GetNames(typeof(Msg));
				all = new MethodInfo[names.Length];
				for (int i = 0; i < names.Length; i++) all[i] = FindMethod(t, names[i], 0);
				s_Messages[t] = all;
			}
			return all[(int)m];
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		internal static void Send(Behaviour b, Msg msg)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			MethodInfo m = mb != null ? Message(mb.GetType(), msg) : null;
			if (m == null) return;
			IEnumerator routine = Call(mb, m, null) as IEnumerator;
			if (routine != null) StartCoroutine(mb, routine, m.Name);
		}

		internal static void Broadcast(Msg msg)
		{
			foreach (MonoBehaviour b in Behaviours.ToArray())
				if (Message(b.GetType(), msg) != null && b.m_Started && b.enabled && !b.m_Destroyed && b.m_GameObject.Live) Send(b, msg);
		}

		internal static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour b in Behaviours.ToArray())
				{
					if (b.m_Started || !b.m_Awoken || !b.enabled || b.m_Destroyed || !b.m_GameObject.Live) continue;
					b.m_Started = any = true;
					Send(b, Msg.Start);
				}
				if (!any) return;
			}
		}

		// ---- lifecycle ----

		internal static bool CanAdd(Type t) { return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters; }

		internal static Component AddComponent(GameObject go, Type type)
		{
			// On a destroyed GameObject this returns null without a message, whereas Unity throws
			// a MissingReferenceException when a destroyed object is used.
			if (go.m_Destroyed) return null;
			if (typeof(Transform).IsAssignableFrom(type)) return go.m_Transform;
			if (!CanAdd(type)) { Debug.LogError("AddComponent asking for invalid type " + type); return null; }
			Component c = Create(type, go);
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return c;
			Fill(b);
			if (go.Live && !b.m_Destroyed) Wake(b);
			return c;
		}

		static Component Create(Type type, GameObject go)
		{
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour) Behaviours.Add((MonoBehaviour)c);
			return c;
		}

		static void Wake(MonoBehaviour b)
		{
			if (!b.m_Awoken) { b.m_Awoken = true; Send(b, Msg.Awake); }
			if (b.enabled && !b.m_Destroyed && b.m_GameObject.Live) Send(b, Msg.OnEnable);
		}

		internal static void LiveChanged(GameObject go, bool was)
		{
			bool now = go.Live;
			if (was == now) return;
			if (now) Activate(go); else Deactivate(go);
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!go.Live) return;
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.m_Destroyed) Wake(b);
			}
			foreach (Transform t in go.m_Transform.m_Children.ToArray())
				if (t.m_GameObject.Live) Activate(t.m_GameObject);
		}

		// go was live and is not any more: OnDisable, and its coroutines stop, as in Unity.
		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.m_Destroyed) continue;
				if (b.m_Awoken && b.enabled) Send(b, Msg.OnDisable);
				StopCoroutines(b, null, null);
			}
			foreach (Transform t in go.m_Transform.m_Children.ToArray())
				if (t.m_GameObject.m_ActiveSelf && !t.m_GameObject.m_Destroyed) Deactivate(t.m_GameObject);
		}

		internal static void SetAsset(GameObject go, bool asset)
		{
			if (go.m_Asset == asset) return;
			go.m_Asset = asset;
			foreach (Transform t in go.m_Transform.m_Children) SetAsset(t.m_GameObject, asset);
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object o, float t) { s_Destroys.Add(new KeyValuePair<Object, double>(o, Time.s_Time + t)); }

		internal static void RunDestroys(bool all)
		{
			for (int i = 0; i < s_Destroys.Count; i++)
			{
				if (!all && s_Destroys[i].Value > Time.s_Time + 1e-5) continue;
				Object o = s_Destroys[i].Key;
				s_Destroys.RemoveAt(i--);
				DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (!Object.Alive(o)) return;
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (go != null)
			{
				if (go.Live) Deactivate(go);
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree)
					foreach (Component k in g.m_Components.ToArray())
						if (k is MonoBehaviour && ((MonoBehaviour)k).m_Awoken && !k.m_Destroyed) Send((MonoBehaviour)k, Msg.OnDestroy);
				foreach (GameObject g in tree)
				{
					foreach (Component k in g.m_Components) Gone(k);
					g.m_Destroyed = true;
				}
				Transform p = go.m_Transform.m_Parent;
				if (p != null) p.m_Children.Remove(go.m_Transform); else Roots.Remove(go);
			}
			else if (c is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (c != null)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.m_Awoken)
				{
					if (b.enabled && b.m_GameObject.Live) Send(b, Msg.OnDisable);
					Send(b, Msg.OnDestroy);
				}
				c.m_GameObject.m_Components.Remove(c);
				Gone(c);
			}
			else o.m_Destroyed = true;
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform t in go.m_Transform.m_Children) Collect(t.m_GameObject, list);
		}

		static void Gone(Component c)
		{
			c.m_Destroyed = true;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) { StopCoroutines(b, null, null); CancelInvoke(b, null); }
		}

		// At the end of the frame: a requested scene replaces every root object not kept by DontDestroyOnLoad.
		internal static void RunSceneLoad()
		{
			if (Loads.Count == 0) return;
			AsyncOperation op = Loads[0];
			if (!op.allowSceneActivation) { op.m_Progress = 0.9f; return; }
			Loads.RemoveAt(0);
			foreach (GameObject root in Roots.ToArray()) if (!root.m_DontDestroy) DestroyNow(root);
			Application.loadedLevel = op.m_Scene;
			op.m_Progress = 1f;
			op.m_Done = true;
			if (BuildScene != null)
			{
				try { BuildScene(op.m_Scene); }
				catch (Exception e) { Debug.LogException(e); }
			}
			SceneManagement.SceneManager.RaiseLoaded(op.m_Scene);
		}

		// ---- find ----

		// A path of names below go; with create, each missing level is made as a blank child.
		internal static GameObject FindPath(GameObject go, string path, bool create)
		{
			foreach (string n in path.Split('/'))
			{
				if (n.Length == 0) continue;
				GameObject next = null;
				foreach (Transform t in go.m_Transform.m_Children)
					if (t.m_GameObject.name == n && (next == null || (!next.m_ActiveSelf && t.m_GameObject.m_ActiveSelf))) next = t.m_GameObject;
				if (next == null)
				{
					if (!create) return null;
					next = new GameObject(n, true, go.m_Asset, go.m_Transform);
				}
				go = next;
			}
			return go;
		}

		// ---- blank stand-ins for what the scene would have set ----

		static bool IsEngine(Type t) { return t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine.")); }

		static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] list;
			if (s_Serialized.TryGetValue(type, out list)) return list;
			List<FieldInfo> all = new List<FieldInfo>();
			for (Type t = type; t != null && !IsEngine(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && !f.IsLiteral) all.Add(f);
			return s_Serialized[type] = all.ToArray();
		}

		static bool SerializableClass(Type t)
		{
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
				&& (t.Namespace == null || !t.Namespace.StartsWith("System")) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		static Type ElementType(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		}

		static readonly HashSet<Type> s_Filling = new HashSet<Type>();

		// As a scene's deserialisation leaves them: null serialized fields of the game's scripts get blank objects
		// (a child named after the field), arrays and lists empty ones, strings "".
		static void Fill(MonoBehaviour b)
		{
			Type type = b.GetType();
			if (s_Filling.Count > 8 || !s_Filling.Add(type)) return;
			try
			{
				foreach (FieldInfo f in SerializedFields(type))
				{
					if (b.m_Destroyed) return;
					if (f.GetValue(b) != null) continue;
					object v = Blank(b, f.FieldType, f.Name, 0);
					if (v != null) f.SetValue(b, v);
				}
			}
			finally { s_Filling.Remove(type); }
		}

		static object Blank(MonoBehaviour owner, Type ft, string name, int depth)
		{
			Type et = ElementType(ft);
			if (et != null) return ElementType(et) != null ? null : ft.IsArray ? Array.CreateInstance(et, 0) : Activator.CreateInstance(ft);
			if (ft == typeof(string)) return "";
			if (!typeof(Object).IsAssignableFrom(ft))
			{
				if (!SerializableClass(ft) || depth > 4) return null;
				object o = Activator.CreateInstance(ft);
				foreach (FieldInfo f in SerializedFields(ft))
					if (f.GetValue(o) == null && !typeof(Object).IsAssignableFrom(f.FieldType))
					{
						object v = Blank(owner, f.FieldType, f.Name, depth + 1);
						if (v != null) f.SetValue(o, v);
					}
				return o;
			}
			if (depth > 0) return null;
			// In Unity an unassigned GameObject field stays null after the scene loads. Here it
			// becomes a child of the owner named after the field, made if none exists, so the
			// script finds an object instead of null.
			if (ft == typeof(GameObject)) return FindPath(owner.m_GameObject, name, true);
			if (typeof(Component).IsAssignableFrom(ft))
			{
				if (!CanAdd(ft) && !typeof(Transform).IsAssignableFrom(ft)) return null;
				// Unity never fills a reference by itself. Here a Component field of a game script
				// type takes any other live, non-asset behaviour of that type already in the
				// scene. Only when there is none does it get a new component on a child named
				// after the field.
				if (!IsEngine(ft) && !owner.m_GameObject.m_Asset)
					foreach (MonoBehaviour b in Behaviours)
						if (b != owner && !b.m_Destroyed && !b.m_GameObject.m_Asset && ft.IsInstanceOfType(b)) return b;
				if (s_Filling.Contains(ft)) return null;
				return FindPath(owner.m_GameObject, name, true).GetComponent(ft);
			}
			if (ft.IsAbstract || ft == typeof(Object) || ft.GetConstructor(Type.EmptyTypes) == null) return null;
			// An unassigned asset field is null in Unity. Here it gets a new instance named after
			// the field, when the type is concrete and has a parameterless constructor.
			Object asset = (Object)Activator.CreateInstance(ft);
			asset.name = name;
			return asset;
		}

		// ---- Instantiate: a new hierarchy; serialized fields (all fields of engine components) copied, references
		// into the copied hierarchy pointed at the copies; then Awake/OnEnable as the copy enters the scene ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original is Component ? ((Component)original).m_GameObject : original as GameObject;
			if (src == null) return original.CloneAsset();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(src, null, map);
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, p.Key.GetType(), map, 0);
			clone.name = src.name + "(Clone)";
			// At the root, with the original's world position and rotation.
			clone.m_Transform.m_LocalPosition = position ?? src.m_Transform.position;
			clone.m_Transform.m_LocalRotation = rotation ?? src.m_Transform.rotation;
			if (!BuildingAsset) { SetAsset(clone, false); Roots.Add(clone); }
			if (clone.Live) Activate(clone);
			return original is Component ? map[original] : clone;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name, src.m_Blank, true, parent);
			g.m_ActiveSelf = src.m_ActiveSelf;
			g.tag = src.tag;
			g.layer = src.layer;
			g.m_Transform.CopyFrom(src.m_Transform);
			map[src] = g;
			map[src.m_Transform] = g.m_Transform;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component n = Create(c.GetType(), g);
				if (n == null) continue;
				Behaviour b = n as Behaviour;
				if (b != null) b.enabled = ((Behaviour)c).enabled;
				map[c] = n;
			}
			foreach (Transform t in src.m_Transform.m_Children) CloneTree(t.m_GameObject, g.m_Transform, map);
			return g;
		}

		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engine = IsEngine(t);
				foreach (FieldInfo f in engine ? t.GetFields(Declared) : SerializedFieldsOf(t))
				{
					if (f.IsLiteral || f.IsStatic) continue;
					object v;
					if (CopyValue(f.GetValue(from), map, engine, depth, out v)) f.SetValue(to, v);
				}
			}
		}

		static IEnumerable<FieldInfo> SerializedFieldsOf(Type t)
		{
			foreach (FieldInfo f in SerializedFields(t)) if (f.DeclaringType == t) yield return f;
		}

		static bool CopyValue(object v, Dictionary<Object, Object> map, bool engine, int depth, out object result)
		{
			result = v;
			if (v == null) return true;
			Object o = v as Object;
			if (o != null) { Object m; if (map.TryGetValue(o, out m)) result = m; return true; }
			Type vt = v.GetType();
			if (vt.IsValueType || v is string) return true;
			if (depth > 8) return false;
			Type et = ElementType(vt);
			if (et != null)
			{
				IList src = (IList)v;
				IList dst = vt.IsArray ? (IList)Array.CreateInstance(et, src.Count) : (IList)Activator.CreateInstance(vt);
				for (int i = 0; i < src.Count; i++)
				{
					object e;
					if (!CopyValue(src[i], map, engine, depth + 1, out e)) e = null;
					if (vt.IsArray) dst[i] = e; else dst.Add(e);
				}
				result = dst;
				return true;
			}
			if (engine && v is IDictionary && vt.GetConstructor(Type.EmptyTypes) != null)
			{
				IDictionary d = (IDictionary)Activator.CreateInstance(vt);
				foreach (DictionaryEntry e in (IDictionary)v) d[e.Key] = e.Value;
				result = d;
				return true;
			}
			if (engine || !SerializableClass(vt)) return false;
			result = Activator.CreateInstance(vt);
			CopyFields(v, result, vt, map, depth + 1);
			return true;
		}
	}
}
