// Stand-in for the drawing side of Unity UI (UnityEngine.UI Graphic, Text, Image, mesh effects; UIVertex, TextAnchor):
// the components hold their state and draw nothing; Text's preferred size is a plain estimate.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		static Material s_DefaultMaterial;
		Material m_Material;

		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform { get { return transform as RectTransform; } }

		// Without a material of its own a graphic uses the one shared default material, as Unity does.
		public virtual Material material
		{
			get { return m_Material != null ? m_Material : (s_DefaultMaterial != null ? s_DefaultMaterial : (s_DefaultMaterial = new Material { name = "Default UI Material" })); }
			set { m_Material = value; }
		}

		public virtual void SetNativeSize() { }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		string m_Text = "";

		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public int fontSize { get; set; } = 14;
		public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;

		// Estimate: a CJK character is fontSize wide, any other character half that; rich-text tags take no room.
		public float preferredWidth
		{
			get { float w = 0; foreach (string line in Lines()) w = Mathf.Max(w, LineWidth(line)); return w; }
		}

		// Lines (wrapped at the rect's width when it has one) times fontSize.
		public float preferredHeight
		{
			get
			{
				RectTransform rt = rectTransform;
				float width = rt != null ? rt.rect.width : 0f;
				int n = 0;
				foreach (string line in Lines())
				{
					float w = LineWidth(line);
					n += width > 0f && w > width ? Mathf.CeilToInt(w / width) : 1;
				}
				return n * fontSize;
			}
		}

		string[] Lines() { return Regex.Replace(m_Text, "<[^>]*>", "").Split('\n'); }

		float LineWidth(string line)
		{
			float w = 0;
			foreach (char c in line) w += c >= '\u2E80' ? fontSize : fontSize * 0.5f;
			return w;
		}
	}

	public class Image : MaskableGraphic
	{
		float m_FillAmount = 1f;

		public Sprite sprite { get; set; }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class VertexHelper
	{
		readonly List<UIVertex> m_Verts = new List<UIVertex>();

		public int currentVertCount { get { return m_Verts.Count; } }
		public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = m_Verts[i]; }
		public void SetUIVertex(UIVertex vertex, int i) { m_Verts[i] = vertex; }
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class Shadow : BaseMeshEffect
	{
		public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
		public override void ModifyMesh(VertexHelper vh) { }
	}

	public class Outline : Shadow { }
}
