/*
 * Recolors a UI graphic's mesh as a two-color gradient.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/VertexEffect")]
public class VertexEffect : BaseMeshEffect
{
	[SerializeField]
	private Color32 topColor=Color.white;
	
	[SerializeField]
	private Color32 bottomColor=Color.black;

	public override void ModifyMesh(VertexHelper vh)
	{
		UIVertex vertex;
		vertex = new UIVertex();
		for (int i = 0; i < vh.currentVertCount; i++) {
			vh.PopulateUIVertex (ref vertex, i);
			// In every group of four vertices, indexes 0 and 1 take topColor and indexes 2 and 3
			// take bottomColor.
			vertex.color = ((i % 4 < 2) ? topColor : bottomColor);
			vh.SetUIVertex (vertex, i);
		}
	}
}
