using UnityEngine;
using UnityEngine.EventSystems;

public static partial class Scenes
{
	static void BuildHall()
	{
		new GameObject("EventSystem").AddComponent<EventSystem>();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		// The persistent pool of the room islands (kept across scenes once made): Island_1..4 ahead of the camera,
		// each with its Room3D script and a collider carrying its island id.
		if (!TempPool3DIsland.instance)
		{
			GameObject pool = new GameObject("TempPool3DIsland");
			GameObject father = new GameObject("FatherRoomList");
			father.transform.SetParent(pool.transform);
			for (int i = 1; i <= 4; i++)
			{
				GameObject island = new GameObject("Island_" + i);
				island.transform.SetParent(father.transform);
				island.transform.localPosition = new Vector3(30f * i - 75f, 0f, 0f);
				island.transform.localScale = new Vector3(20f, 20f, 20f);
				switch (i)
				{
					case 1: island.AddComponent<Room3D1>(); break;
					case 2: island.AddComponent<Room3D2>(); break;
					case 3: island.AddComponent<Room3D3>(); break;
					case 4: island.AddComponent<Room3D4>(); break;
				}
				island.AddComponent<BoxCollider>();
				island.AddComponent<Room3DItemID>().m_nID = i;
			}
			pool.AddComponent<TempPool3DIsland>();
		}
		GameObject rooms = new GameObject("RoomList3D");
		rooms.transform.position = new Vector3(0f, 0f, 100f);
		rooms.AddComponent<RoomList3D>();
		// UIPlaza's scene children its panels bind to when they wake: the function bars' buttons (named <button>_<enum value>)
		// and each ranking tab's row template (the first child of its list)
		GameObject plaza = new GameObject("UIPlaza");
		foreach (UIPanelFunction.EmFuncBtns1 e in System.Enum.GetValues(typeof(UIPanelFunction.EmFuncBtns1)))
			plaza.transform.Find("PanelMain/PanelFuncBtns1/" + e + "_" + (int)e + "/Button");
		foreach (UIPanelFunction.EmFuncBtns2 e in System.Enum.GetValues(typeof(UIPanelFunction.EmFuncBtns2)))
			plaza.transform.Find("PanelMain/PanelFuncBtns2/" + e + "_" + (int)e + "/Button");
		for (int i = 0; i <= (int)CMD_Plaza.enTopType.enTop_Max; i++)
			plaza.transform.Find("PanelRankingList/PanelContent/PanelScrollViewList/ScrollView_" + i + "/Viewport/Content/Item");
		BuildHallShop(plaza);
		plaza.AddComponent<UIPlaza>();
	}

	static GameObject PrefabHall(string path)
	{
		return null;
	}
}
