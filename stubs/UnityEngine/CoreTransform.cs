// Stand-in for Unity's Transform and RectTransform: the hierarchy, local and world position, rotation and scale.
// Every object here has a RectTransform (a Transform), so UI code and 3D code both find what they ask for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;

		internal Transform() { }

		/// <summary>
		/// Unity warns when a RectTransform's parent is set through this property; this stub, where
		/// every transform is a RectTransform, gives no warning.
		/// </summary>
		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_Children.Count) throw new UnityException("Transform child out of bounds");
			return m_Children[index];
		}
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.ToWorld(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.ToLocal(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		internal Vector3 LossyScale() { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.LossyScale(), m_LocalScale); }
		internal Vector3 ToWorld(Vector3 p)
		{
			Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return m_Parent == null ? v : m_Parent.ToWorld(v);
		}
		internal Vector3 ToLocal(Vector3 p)
		{
			if (m_Parent != null) p = m_Parent.ToLocal(p);
			Vector3 v = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
			return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public void Rotate(Vector3 axis, float angle) { m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis); }

		public void SetAsFirstSibling()
		{
			if (m_Parent != null) { m_Parent.m_Children.Remove(this); m_Parent.m_Children.Insert(0, this); }
			else if (Core.Roots.Remove(m_GameObject)) Core.Roots.Insert(0, m_GameObject);
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_Parent) return;
			for (Transform t = p; t != null; t = t.m_Parent)
				if (t == this) { Debug.LogError("Cannot set the parent of " + name + " to itself or a child"); return; }
			GameObject go = m_GameObject;
			bool was = go.Live;
			Vector3 wp = position, ws = LossyScale();
			Quaternion wr = rotation;
			if (m_Parent != null) m_Parent.m_Children.Remove(this); else Core.Roots.Remove(go);
			m_Parent = null;
			if (p != null) p.AddChild(this, -1);
			else if (!go.m_Asset) Core.Roots.Add(go);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.LossyScale();
				m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			Core.LiveChanged(go, was);
		}

		internal void AddChild(Transform child, int index)
		{
			child.m_Parent = this;
			if (index < 0) m_Children.Add(child); else m_Children.Insert(index, child);
			Core.SetAsset(child.m_GameObject, m_GameObject.m_Asset);
		}

		// A missing child (each missing level of a path) is made as a blank object: the one the scene would have held.
		public Transform Find(string n) { GameObject go = Core.FindPath(m_GameObject, n, true); return go != null ? go.m_Transform : null; }
		public Transform FindChild(string n) { return Find(n); }

		internal virtual void CopyFrom(Transform src)
		{
			m_LocalPosition = src.m_LocalPosition;
			m_LocalRotation = src.m_LocalRotation;
			m_LocalScale = src.m_LocalScale;
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; }

		// The pivot's offset from the anchor reference point in the parent's rect.
		public Vector3 anchoredPosition3D
		{
			get { Vector2 r = AnchorRef(); return new Vector3(m_LocalPosition.x - r.x, m_LocalPosition.y - r.y, m_LocalPosition.z); }
			set { Vector2 r = AnchorRef(); m_LocalPosition = new Vector3(value.x + r.x, value.y + r.y, value.z); }
		}
		public Vector2 anchoredPosition
		{
			get { return anchoredPosition3D; }
			set { anchoredPosition3D = new Vector3(value.x, value.y, m_LocalPosition.z); }
		}

		public Rect rect
		{
			get
			{
				RectTransform p = m_Parent as RectTransform;
				Vector2 size = sizeDelta;
				if (p != null) { Rect pr = p.rect; size += new Vector2(pr.width * (anchorMax.x - anchorMin.x), pr.height * (anchorMax.y - anchorMin.y)); }
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}

		Vector2 AnchorRef()
		{
			RectTransform p = m_Parent as RectTransform;
			if (p == null) return Vector2.zero;
			Rect pr = p.rect;
			return new Vector2(pr.x + pr.width * (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x),
				pr.y + pr.height * (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y));
		}

		internal override void CopyFrom(Transform src)
		{
			base.CopyFrom(src);
			RectTransform r = src as RectTransform;
			if (r == null) return;
			anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta;
		}
	}
}
