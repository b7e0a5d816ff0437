// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour): names, ids, the destroyed-is-null rule,
// components and their lifecycle, Instantiate as Unity's copy of serialized fields, and the blank stand-ins for scene content.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		int m_Id = ++s_NextId;
		string m_Name = "";
		internal bool m_Destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null && c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
			set { Component c = this as Component; if (c != null && c.m_GameObject != null) c.m_GameObject.m_Name = value; else m_Name = value; }
		}

		public int GetInstanceID() { return m_Id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { Object o = other as Object; return ((object)o != null || other == null) && this == o; }
		public override int GetHashCode() { return m_Id; }

		internal static bool Alive(Object o) { return (object)o != null && !o.m_Destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !Alive(a), bn = !Alive(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (Alive(obj)) Core.QueueDestroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).m_GameObject : target as GameObject;
			if (Alive(go)) go.m_DontDestroy = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Core.Instantiate(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Core.Instantiate(original, position, rotation); }

		internal Object CloneAsset()
		{
			Object o = (Object)MemberwiseClone();
			o.m_Id = ++s_NextId;
			o.m_Name = m_Name + "(Clone)";
			return o;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true, m_Blank, m_Asset, m_DontDestroy;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false, Core.BuildingAsset, null) { }

		internal GameObject(string name, bool blank, bool asset, Transform parent)
		{
			this.name = name;
			m_Blank = blank;
			m_Asset = asset;
			m_Transform = new RectTransform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (parent != null) { m_Asset = parent.m_GameObject.m_Asset; parent.AddChild(m_Transform, -1); }
			else if (!asset) Core.Roots.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws a
		/// UnityException when the tag is not defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool CompareTag(string tag) { return this.tag == tag; }

		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy { get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy); } }
		// Live: active in a loaded scene (not a prefab asset) and not destroyed; only live behaviours get messages.
		internal bool Live { get { return !m_Destroyed && !m_Asset && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed) return;
			bool was = Live;
			m_ActiveSelf = value;
			Core.LiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)Core.AddComponent(this, typeof(T)); }

		internal Component Get(Type type)
		{
			foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		// A blank object (stand-in for scene content) that lacks T gets one, as the scene would have held it.
		public Component GetComponent(Type type)
		{
			Component c = Get(type);
			if (c == null && m_Blank && !m_Destroyed && Core.CanAdd(type)) c = Core.AddComponent(this, type);
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>()
		{
			List<T> all = new List<T>();
			Collect(all, false, true);
			if (all.Count == 0 && m_Blank && Core.CanAdd(typeof(T))) return GetComponent<T>();
			return all.Count > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { List<T> all = new List<T>(); Collect(all, includeInactive, false); return all.ToArray(); }

		void Collect<T>(List<T> list, bool includeInactive, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_Components) if (!c.m_Destroyed && c is T) { list.Add((T)(object)c); if (firstOnly) return; }
			foreach (Transform t in m_Transform.m_Children.ToArray())
			{
				t.m_GameObject.Collect(list, includeInactive, firstOnly);
				if (firstOnly && list.Count > 0) return;
			}
		}

		// Unity semantics: only active objects; a missing name gives null. A path with '/' starts at a root.
		public static GameObject Find(string name)
		{
			string path = name.TrimStart('/');
			int i = path.IndexOf('/');
			foreach (GameObject root in Core.Roots.ToArray())
			{
				GameObject found = i < 0 ? FindLive(root, path) : root.name == path.Substring(0, i) ? Core.FindPath(root, path.Substring(i + 1), false) : null;
				if (found != null && found.Live) return found;
			}
			return null;
		}

		static GameObject FindLive(GameObject go, string name)
		{
			if (!go.Live) return null;
			if (go.name == name) return go;
			foreach (Transform t in go.m_Transform.m_Children.ToArray())
			{
				GameObject found = FindLive(t.m_GameObject, name);
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined just yields an empty array in this stub, unlike Unity, which
		/// throws a UnityException for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in Core.Roots.ToArray()) CollectTag(root, tag, list);
			return list.ToArray();
		}

		static void CollectTag(GameObject go, string tag, List<GameObject> list)
		{
			if (!go.Live) return;
			if (go.tag == tag) list.Add(go);
			foreach (Transform t in go.m_Transform.m_Children.ToArray()) CollectTag(t.m_GameObject, tag, list);
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject != null ? m_GameObject.m_Transform : null; } }
		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		internal bool m_Awoken, m_Started;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (m_Awoken && m_GameObject != null && m_GameObject.Live) Core.Send(this, value ? Msg.OnEnable : Msg.OnDisable);
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.Live; } }
	}
}
