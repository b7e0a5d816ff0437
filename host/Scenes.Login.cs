using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	// The LocalTest server choice (UILogin finds it by name before it would load the prefab): the
	// addresses of this machine and "其他" (toggle 5, the typed address), the events wired as in the prefab.
	static readonly string[] s_sLoginIPs = { "127.0.0.1", "localhost", "127.0.0.2", "127.0.0.3", "127.0.0.4", "其他" };

	static void BuildLogin()
	{
		new GameObject("EventSystem").AddComponent<EventSystem>();
		GameObject publicMain = new GameObject("UIPublicMain");
		publicMain.transform.Find("CanvasPublic/PanelGetItem/PanelContent/PanelRewardList/Item");	// the reward pop-up's row template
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
}
