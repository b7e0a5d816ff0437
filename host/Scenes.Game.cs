using UnityEngine;
using UnityEngine.EventSystems;

public static partial class Scenes
{
	static void BuildGame()
	{
		new GameObject("EventSystem").AddComponent<EventSystem>();
		new GameObject("Beijingniuqu").AddComponent<Animation>();
		// The three fish layers' cameras (z 300/600/900), looking at the 128×72 field.
		GameObject cameras = new GameObject("CameraControl");
		GameObject father = GameNode(cameras, "m_goCameraFather");
		Camera[] fishCameras = new Camera[3];
		for (int i = 0; i < 3; i++)
		{
			fishCameras[i] = GameNode(father, "CameraFish" + i).AddComponent<Camera>();
			fishCameras[i].transform.position = new Vector3(64f, 36f, -100f + 300f * i);
		}
		cameras.SetActive(false);	// Awake reads the cameras: set them first
		cameras.AddComponent<CameraControl>().m_cameraFish = fishCameras;
		cameras.SetActive(true);

		new GameObject("GameObjPoolCtr").AddComponent<GameObjPoolCtr>();
		new GameObject("FishCtr").AddComponent<FishCtr>();
		new GameObject("BoomCoinCtr").AddComponent<BoomCoinCtr>();
		new GameObject("LockMouseCtr").AddComponent<LockMouseCtr>();
		new GameObject("LightingShow").AddComponent<LightingShow>();
		new GameObject("BGControl").AddComponent<BGControl>();
		new GameObject("MouseStyle").AddComponent<MouseStyle>();
		new GameObject("UIGamePanelColorRing").AddComponent<UIGamePanelColorRing>();
		// The seats: players/Player0..3 (PlayerCtr with its chair), the seats' UI under UICtr's playerUIBase.
		GameObject ui = new GameObject("UICtr");
		for (int i = 0; i < 4; i++)
			GameNode(GameNode(ui, "playerUIBase"), "Player" + i);
		// the exit prompt (UIGamePanelTuichuTrue): its raffle rows are copies of the scroll content's first child
		GameObject view = GamePath(ui, "PanelTuichuTrue/PanelContent/PanelScrollViewList/ScrollView");
		view.AddComponent<UnityEngine.UI.ScrollRect>();
		GamePath(view, "Viewport/Content/Item");
		BuildGamePlay(ui);	// the list panels' template rows of the bet, skin, unlock and raffle jobs; the test builds' auto-play panel
		ui.AddComponent<UICtr>();
		GameObject logic = new GameObject("GameLogic");
		GameObject players = GameNode(logic, "players");
		for (int i = 0; i < 4; i++)
			GameNode(players, "Player" + i).AddComponent<PlayerCtr>().ChairId = (KEYS.ChairID)i;
		logic.AddComponent<ViewPointCtr>();
		logic.AddComponent<GameLogic>();
	}

	// The prefabs the game scene loads by name: what their users take from them; blank otherwise.
	static GameObject PrefabGame(string path)
	{
		if (path != "Prefab/Game/Fishs" && path != "Prefab/Game/CoinModels" && path != "PrefabUI/Game/BulletModel" && path != "PrefabUI/Game/NetModel" && !path.StartsWith("PrefabUI/Game/UIWepon"))
			return null;
		GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		switch (path)
		{
			case "Prefab/Game/Fishs":
				for (int i = 1; i <= 4; i++)
				{
					GameObject fish = GameNode(go, "Fish" + i);
					fish.tag = "Fish";
					fish.AddComponent<BoxCollider>().size = new Vector3(6f, 3f, 3f);
					GameNode(fish, "FishBody");
				}
				return go;
			case "Prefab/Game/CoinModels":
				for (int i = 0; i < 8; i++)
					for (int j = 0; j <= i; j++)
						GameNode(GameNode(go, i.ToString()), "Coin" + j).transform.localPosition = new Vector3(2f * j, 0f, 0f);
				return go;
			case "PrefabUI/Game/BulletModel":
			case "PrefabUI/Game/NetModel":
				foreach (int id in new[] { 0, 1, 2, 3, 4, 5, 6, 7, 100, 200 })
				{
					GameObject child = GameNode(go, id.ToString());
					if (path.EndsWith("BulletModel"))
						child.AddComponent<UIBullet>().SetNetID(id);
					else
						child.AddComponent<BulletNetCtr>().m_nNetID = (KEYS.BulletAndNetID)id;
				}
				return go;
		}
		GameNode(go, "Cannon");	// UIWepon<n>
		return go;
	}

	static GameObject GamePath(GameObject parent, string path)
	{
		foreach (string name in path.Split('/'))
			parent = GameNode(parent, name);
		return parent;
	}

	static GameObject GameNode(GameObject parent, string name)
	{
		foreach (Transform t in parent.transform)
			if (t.name == name)
				return t.gameObject;
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go;
	}
}
