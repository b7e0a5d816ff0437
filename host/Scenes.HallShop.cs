using UnityEngine;

public static partial class Scenes
{
	// UIPlaza's shop children its panels bind to when they wake: each shop tab's row template (the first child of its list)
	static void BuildHallShop(GameObject plaza)
	{
		foreach (UIPanelShangCheng.EmShangChengType e in System.Enum.GetValues(typeof(UIPanelShangCheng.EmShangChengType)))
			plaza.transform.Find("PanelShangCheng/PanelShangCheng/PanelContent/PanelScrollViewList/ScrollView_" + (int)e + "/Viewport/Content/Item");
	}

	static GameObject PrefabHallShop(string path)
	{
		return null;
	}
}
