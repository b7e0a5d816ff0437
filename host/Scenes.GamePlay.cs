using UnityEngine;

public static partial class Scenes
{
	// Under UICtr, before its panels wake: the template row each list panel of the bet, skin, VIP-plus, unlock and
	// raffle jobs clones (the first child of its list); beside it the test builds' auto-play panel.
	static void BuildGamePlay(GameObject ui)
	{
		foreach (string path in new[] { "PanelCannonModel/PanelContent/ScrollViewCannonModel/Viewport/Content/Item", "PanelUnlockInfo/PanelContent/ScrollViewUnlockInfo/Viewport/Content/Item",
			"PanelVipPlus/PanelContent/PanelVipPlusList/Item", "PanelChoujiang/PanelContent/PanelScrollViewList/ScrollView/Viewport/Content/Item" })
			ui.transform.Find(path);	// made as the scene holds it (blank, UI)
		new GameObject("GameAutoTest").AddComponent<GameAutoTest>();
	}

	// The game's sprite folder: one prefab per sprite, its SpriteRenderer's sprite named "<prefix>_<key>" (AssetsLoadCtr
	// files it by the prefix): the mora game's small-game icon (125_, key the small-game type).
	static GameObject PrefabGamePlay(string path)
	{
		if (path != "SpritePrefab/SpritesGame")
			return null;
		GameObject go = new GameObject("SpritesGame");
		string sIcon = AssetsLoadCtr.c_sSPSmallGameIcon + CMD_GameScene.SMALL_GAME_TYPE_MORA;
		GameNode(go, sIcon).AddComponent<SpriteRenderer>().sprite = new Sprite { name = sIcon };
		return go;
	}
}
