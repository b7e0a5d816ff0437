using UnityEngine;
using UnityEngine.EventSystems;

public static partial class Scenes
{
	static void BuildLogin()
	{
		new GameObject("EventSystem").AddComponent<EventSystem>();
		new GameObject("UIPublicMain").AddComponent<UIPublicMain>();
		GameObject login = new GameObject("UILogin");
		login.AddComponent<UILoginPanel91YLogin>();
		login.AddComponent<UILogin>();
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
}
