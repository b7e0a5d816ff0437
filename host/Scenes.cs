// The scene table of the start: which of the game's own components each scene and each prefab
// loaded by name holds (root objects and components only; the engine stand-in makes the rest blank).
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
	public static void Build(int scene)
	{
		switch (scene)
		{
			case 0: // Lunch
				new GameObject("UILunch").AddComponent<UILunch>();
				break;
			case 1: BuildLogin(); break;
			case 2: BuildLoading(); break;
			case 3: BuildHall(); break;
			case 4: BuildGame(); break;
		}
	}

	public static GameObject Prefab(string path)
	{
		return PrefabLogin(path) ?? PrefabGame(path) ?? PrefabGamePlay(path);
	}

	// The LocalTest server choice (UILogin finds it by name before it would load the prefab): the
	// addresses of this machine and "其他" (toggle 5, the typed address), the events wired as in the prefab.
	static readonly string[] s_sLoginIPs = { "127.0.0.1", "localhost", "127.0.0.2", "127.0.0.3", "127.0.0.4", "其他" };

	static void BuildLogin()
	{
		new GameObject("EventSystem").AddComponent<EventSystem>();
		GameObject publicMain = new GameObject("UIPublicMain");
		publicMain.transform.Find("CanvasPublic/PanelGetItem/PanelContent/PanelRewardList/Item");	// the reward pop-up's row template
		publicMain.transform.Find("CanvasPublic/PanelGetItem").gameObject.SetActive(false);	// hidden until used
		publicMain.AddComponent<UIPublicMain>();
		GameObject login = new GameObject("UILogin");
		login.AddComponent<UILoginPanel91YLogin>();
		login.AddComponent<UILogin>();

		GameObject ip = new GameObject("PanelIPsetToggleGroup");
		ip.transform.SetParent(login.transform);
		GameObject group = new GameObject("m_toggleGroup");
		group.transform.SetParent(ip.transform);
		ToggleGroup toggleGroup = group.AddComponent<ToggleGroup>();
		GameObject input = new GameObject("m_inputField");
		input.transform.SetParent(ip.transform);
		InputField inputField = input.AddComponent<InputField>();
		Toggle[] toggles = new Toggle[s_sLoginIPs.Length];
		for (int i = 0; i < toggles.Length; i++)
		{
			GameObject toggle = new GameObject("Toggle" + i);
			toggle.transform.SetParent(group.transform);
			GameObject label = new GameObject("Label");
			label.transform.SetParent(toggle.transform);
			label.AddComponent<Text>().text = s_sLoginIPs[i];
			toggles[i] = toggle.AddComponent<Toggle>();
			toggles[i].group = toggleGroup;
		}
		UILoginPanelSetIP setIP = ip.AddComponent<UILoginPanelSetIP>();
		foreach (Toggle toggle in toggles)
		{
			Toggle t = toggle;
			t.onValueChanged.AddListener(on => setIP.OnChooseChanged(t));
		}
		inputField.onEndEdit.AddListener(s => setIP.OnInputValueChanged());
	}

	static GameObject PrefabLogin(string path)
	{
		if (path == "Prefab/AssetLoad")
		{
			// The persistent root: AssetsLoadCtr keeps it across scenes, with the game's controllers.
			GameObject go = new GameObject("AssetLoad");
			go.AddComponent<SDKFunction>();
			go.AddComponent<SetsCtr>();
			go.AddComponent<LocalCacheCtr>();
			go.AddComponent<AudioCtr>();
			go.AddComponent<WebInterface>();
			go.AddComponent<DataGameDeal>();
			go.AddComponent<MsgHallDeal>();
			go.AddComponent<MsgGameDeal>();
			go.AddComponent<MsgHelpServerDeal>();
			go.AddComponent<LoginConnectCtr>();
			go.AddComponent<RoomConnectCtr>();
			go.AddComponent<AssetsLoadCtr>();
			return go;
		}
		return null;
	}

	static void BuildLoading()
	{
		new GameObject("UILoad").AddComponent<UILoad>();
	}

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
		plaza.transform.Find("PanelRankingList").gameObject.SetActive(false);	// hidden until used
		plaza.transform.Find("PanelShareReward/PanelContent/PanelRewardList/Item");	// the share reward's row template
		plaza.transform.Find("PanelShareReward").gameObject.SetActive(false);	// hidden until used
		BuildHallShop(plaza);
		plaza.AddComponent<UIPlaza>();
	}

	// UIPlaza's shop children its panels bind to when they wake: each shop tab's row template (the first child of its list)
	static void BuildHallShop(GameObject plaza)
	{
		foreach (UIPanelShangCheng.EmShangChengType e in System.Enum.GetValues(typeof(UIPanelShangCheng.EmShangChengType)))
			plaza.transform.Find("PanelShangCheng/PanelShangCheng/PanelContent/PanelScrollViewList/ScrollView_" + (int)e + "/Viewport/Content/Item");
	}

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
		GamePath(ui, "PanelTuichuTrue").SetActive(false);	// hidden until used
		// the torpedo's aim at rest: its focus circle at the screen's centre (world units: the 1280×720 screen's pixels / 10)
		GamePath(ui, "PanelYuLeiUse/ItemYuLeiUse/PanelSelf/PanelReady/PanelFocus/ImageCircle3").transform.position = new Vector3(64f, 36f, 0f);
		BuildGamePlay(ui);	// the list panels' template rows of the bet, skin, unlock and raffle jobs; the test builds' auto-play panel
		BuildHallShop(ui);	// the in-game shop: the same panel as the hall's, with its tabs' row templates
		// the fish catalogue (UIGamePanelYuZhong): its list's two row templates, a heading and a fish
		GamePath(ui, "PanelYuZhong/PanelContent/ScrollView/Viewport/Content/ItemTitle");
		GamePath(ui, "PanelYuZhong/PanelContent/ScrollView/Viewport/Content/Item");
		ui.AddComponent<UIGamePanelMissionComplete>();
		ui.AddComponent<UICtr>();
		GameObject logic = new GameObject("GameLogic");
		GameObject players = GameNode(logic, "players");
		for (int i = 0; i < 4; i++)
		{
			// at the table's cannon point (server pixels 1280×738, y down: chair 0 at (960, 58), the others around the
			// table, a mirrored pair across it), its chat anchors toward the table's middle
			GameObject seat = GameNode(players, "Player" + i);
			float fIn = i < 2 ? -12f : 12f;
			GamePath(seat, "PanelHasPlayer/PosChatEmoticon").transform.localPosition = new Vector3(-8f, fIn, 0f);
			GamePath(seat, "PanelHasPlayer/PosChatPhrase").transform.localPosition = new Vector3(8f, fIn, 0f);
			seat.transform.position = s_v3CannonPoints[i];	// children made first keep their place on it
			seat.AddComponent<PlayerCtr>().ChairId = (KEYS.ChairID)i;
		}
		logic.AddComponent<ViewPointCtr>();
		logic.AddComponent<GameLogic>();
	}

	// The seats' cannon points in world units (x/10, (738 - y)/10 of the server's pixels), chairs 0..3.
	static readonly Vector3[] s_v3CannonPoints = { new Vector3(96f, 68f, 0f), new Vector3(32f, 68f, 0f), new Vector3(32f, 5.8f, 0f), new Vector3(96f, 5.8f, 0f) };

	// The prefabs the game scene loads by name: what their users take from them; blank otherwise.
	static GameObject PrefabGame(string path)
	{
		if (path != "Prefab/Game/Fishs" && path != "Prefab/Game/CoinModels" && path != "PrefabUI/Game/BulletModel" && path != "PrefabUI/Game/NetModel" && !path.StartsWith("PrefabUI/Game/UIWepon") && !path.StartsWith("Prefab/Game/MoraFish"))
			return null;
		GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		if (path.StartsWith("Prefab/Game/MoraFish"))
		{
			// the mora fish (1..5): its body plays the "Mora" punch, to which MoraOneFish adds the event that shows the inning's result
			AnimationClip mora = new AnimationClip { name = "Mora" };
			GameNode(go, "FishBody").AddComponent<Animation>().clip = mora;
			return go;
		}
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
					{
						child.AddComponent<CapsuleCollider>();	// the net's hit area, on for its first 0.3 s
						child.AddComponent<BulletNetCtr>().m_nNetID = (KEYS.BulletAndNetID)id;
					}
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

	// Under UICtr, before its panels wake: the template row each list panel of the bet, skin, VIP-plus, unlock and
	// raffle jobs clones (the first child of its list); beside it the test builds' auto-play panel.
	static void BuildGamePlay(GameObject ui)
	{
		foreach (string path in new[] { "PanelCannonModel/PanelContent/ScrollViewCannonModel/Viewport/Content/Item", "PanelUnlockInfo/PanelContent/ScrollViewUnlockInfo/Viewport/Content/Item",
			"PanelVipPlus/PanelContent/PanelVipPlusList/Item", "PanelChoujiang/PanelContent/PanelScrollViewList/ScrollView/Viewport/Content/Item" })
			ui.transform.Find(path);	// made as the scene holds it (blank, UI)
		ui.transform.Find("PanelChoujiang").gameObject.SetActive(false);	// the raffle panel, hidden until used
		new GameObject("GameAutoTest").AddComponent<GameAutoTest>();
	}

	// The game's sprite folders: one prefab per sprite, its SpriteRenderer's sprite named "<prefix>_<key>" (AssetsLoadCtr
	// files it by the prefix): the mora game's small-game icon (125_, key the small-game type), the mission's fish (108_, key
	// the fish type); the chat's emoticon 1 (121_, key the emoticon id; ChatConfig lists it free).
	static GameObject PrefabGamePlay(string path)
	{
		string[] sprites;
		switch (path)
		{
			case "SpritePrefab/SpritesGame": sprites = new[] { AssetsLoadCtr.c_sSPSmallGameIcon + CMD_GameScene.SMALL_GAME_TYPE_MORA, AssetsLoadCtr.c_sSPFishType + 1, AssetsLoadCtr.c_sSPFishType + 2, AssetsLoadCtr.c_sSPFishType + 3, AssetsLoadCtr.c_sSPFishType + 4 }; break;	// the mission bar's fish (key the fish type)
			case "SpritePrefab/SpritesGameChat": sprites = new[] { AssetsLoadCtr.c_sSPChatEmoticon + 1 }; break;
			case "SpritePrefab/SpritesGameYuZhong": sprites = new[] { AssetsLoadCtr.c_sSPYuZhongPageIcon + 1, AssetsLoadCtr.c_sSPYuZhongPageIcon + 2, AssetsLoadCtr.c_sSPYuZhongPageIcon + 3, AssetsLoadCtr.c_sSPYuZhongPageIcon + 4 }; break;	// the catalogue's fish icons (key the fish type)
			default: return null;
		}
		GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		foreach (string sName in sprites)
			GameNode(go, sName).AddComponent<SpriteRenderer>().sprite = new Sprite { name = sName };
		return go;
	}

	// The path tools' scene (the start's PathCreator or OneScenePath argument). The containers a path author lays out: one
	// per path file the loading scene reads (the package's path_ bundles), a PathManager whose children are the file's
	// points. PathCreator's fish model, its group and fish-array fish (one per container) and its special route (the first
	// container's points); OneScenePath's routes (one per container, written as the scene paths LoadPath reads: 4_).
	// Every fish moves at the speed PathCreator gives its small batch.
	public static void BuildPathTool(bool bStartOneScenePath)
	{
		GameObject paths = new GameObject("Paths");
		GameObject creator = new GameObject("PathCreator");
		GameObject model = GameNode(creator, "fishmodel");
		PathFish<RE_getroute>(model, null);
		GameObject special = GameNode(creator, "pathSpParent");
		special.AddComponent<SWS.PathManager>();
		GameObject scene = new GameObject("OneScenePath");
		string sAssets = System.IO.Path.Combine(Application.dataPath, "assets");
		System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>();
		foreach (string sBundle in System.IO.Directory.GetDirectories(sAssets, "path_*"))
			files.AddRange(System.IO.Directory.GetFiles(sBundle));
		files.Sort();
		foreach (string sFile in files)
		{
			GameObject container = GameNode(paths, System.IO.Path.GetFileNameWithoutExtension(sFile));
			System.Collections.Generic.List<PathPointItem> points = ReadTextAsset.ReadPath(System.IO.File.ReadAllText(sFile));
			for (int i = 0; i < points.Count; i++)
				GameNode(container, "Waypoint" + i).transform.position = points[i].v3Point;
			SWS.PathManager path = container.AddComponent<SWS.PathManager>();
			PathFish<RE_getroute>(GameNode(GameNode(creator, "pathGroupFishParent"), container.name), path);
			PathFish<RE_getroute>(GameNode(GameNode(creator, "pathFishArrayParent"), container.name), path);
			GetRouteByPoint route = PathFish<GetRouteByPoint>(GameNode(GameNode(scene, "m_trFishFather"), container.name), path);
			route.fathername = "scene";
			route.addname = "4";
		}
		foreach (Transform point in paths.transform.GetChild(0))
			GameNode(special, point.name).transform.position = point.position;
		PathCreator tool = creator.AddComponent<PathCreator>();
		tool.fishmodel = model;
		tool.pathSpParent = special.transform;
		tool.pathGroupFishParent = GameNode(creator, "pathGroupFishParent").transform;
		tool.pathFishArrayParent = GameNode(creator, "pathFishArrayParent").transform;
		OneScenePath scenePath = scene.AddComponent<OneScenePath>();
		scenePath.m_trFishFather = GameNode(scene, "m_trFishFather").transform;
		scenePath.m_bStart = bStartOneScenePath;
	}

	static T PathFish<T>(GameObject fish, SWS.PathManager path) where T : RE_getroute
	{
		SWS.splineMove move = fish.AddComponent<SWS.splineMove>();
		move.pathContainer = path;
		move.speed = 20f;
		return fish.AddComponent<T>();
	}
}
