using System;
using UnityEngine;
using Xunit;

public class GamePlayTests
{
	// Login, then enter the first room of the hall's list as the hall does, until my seat is up in the game scene (4).
	static PlayerCtr ToRoom(string sAccount)
	{
		GameRun.Start();
		Assert.True(GameRun.Until(() => Application.loadedLevel == 1 && LoginConnectCtr.instance != null, 300), "login scene");
		LoginConnectCtr.instance.UserLogin(DataStorage.EmLogonType.Y91, sAccount, "pwd");
		Assert.True(GameRun.Until(() => Application.loadedLevel == 3 && UIPlaza.instance != null && DataStorage.PropItemDty.Count > 0, 1500), "hall scene, its prop table in");
		RoomConnectCtr.instance.Connect(GlobalUnits.Instance().GetSeverListManager().GetGameServer().Values[0].GetItemInfo());
		Assert.True(GameRun.Until(() => Application.loadedLevel == 4 && GameLogic.s_dtyPlayers.ContainsKey(GameLogic.s_iSelfChairID) && FishGameCfg.LockInfoDty.Count > 0, 1500), "seat");
		Engine.Frames(30);
		return GameLogic.s_dtyPlayers[GameLogic.s_iSelfChairID];
	}

	// A message the room server pushes (its own rules decide when), to every client
	static void Push(ushort wSubCmdID, object data)
	{
		GameRun.Servers.Room.SendAll(GlobalFrame.MDM_GF_GAME, wSubCmdID, DataConvert.StructToBytes(data));
	}

	// A click on a row of a list whose rows share one name (a path cannot tell them apart)
	static void Press(Transform row, string sButton)
	{
		GameObject go = row.Find(sButton).gameObject;
		go.GetComponent<CustomEventTrigger>().OnPointerClick(null);	// the row's handler is the one or the other
		go.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Engine.Frame();
	}

	static string Seat { get { return "GameLogic/players/Player" + GameLogic.s_iSelfChairID + "/PanelHasPlayer/"; } }

	// J6-J9: the next cannon level unlocked from the tab (213, 136 back: diamonds paid, the level's bet taken), the bet down
	// and up (202, 106 back), the gun skin (205, 123 back), the VIP-plus list opened from the seat; unlocking on until the
	// diamonds are too few, then the unlock list offers the shop
	[Fact]
	public void BetSkinAndVipPlus()
	{
		PlayerCtr me = ToRoom("play1");
		const string sTab = "UICtr/PanelUnlockParent/popupParent/HideParent/";
		Assert.Equal(0, me.m_nNowUnlockCannonType);	// the hall's lock level 1
		Assert.True(Engine.Find("UICtr/PanelUnlockParent").activeSelf, "unlock tab");
		Engine.Click(sTab + "PanelPresent/ButtonUnlockAlready");
		Assert.True(GameRun.Until(() => me.m_nNowUnlockCannonType == 1 && me.GetCannonType() == 1, 100), "unlocked");
		Engine.Click(Seat + "PanelLevel/ButtonDown");
		Assert.True(GameRun.Until(() => me.GetCannonType() == 0, 100), "bet down");
		Engine.Frames(40);
		Engine.Click(Seat + "PanelLevel/ButtonUp");
		Assert.True(GameRun.Until(() => me.GetCannonType() == 1, 100), "bet up");
		Engine.Frames(40);
		Assert.Equal(1, me.GetCannonType());

		const string sRow = "UICtr/PanelCannonModel/PanelContent/ScrollViewCannonModel/Viewport/Content/Item(Clone)/";
		Engine.Click(Seat + "ButtonWeapon");
		Assert.True(UIGamePanelCannonModel.instance.ShowState, "skin list");
		Engine.Click(sRow + "ButtonItem");
		Assert.True(GameRun.Until(() => Engine.Find(sRow + "ImageSelect").activeSelf, 100), "skin");
		Assert.Equal(0, me.GetCannonModel());

		Engine.Click(Seat + "PanelPlayerInfoSelf/ButtonVipPlus");
		Assert.True(UIGamePanelVipPlus.instance.ShowState, "VIP-plus list");

		// levels 3-6 cost 10, 20, 30, 40 of the 100 diamonds (the tab's button takes a click every 2 s)
		for (int nLevel = 2; nLevel <= 5; nLevel++)
		{
			Engine.Frames(130);
			Engine.Click(sTab + "PanelPresent/ButtonUnlockAlready");
			Assert.True(GameRun.Until(() => me.m_nNowUnlockCannonType == nLevel, 100), "unlocked " + nLevel);
		}
		Assert.True(GameRun.Until(() => Engine.Find(sTab + "PanelDiamond").activeSelf, 100), "too few diamonds");
		Engine.Click(sTab + "PanelDiamond/ButtonChek");
		Transform rows = Engine.Find("UICtr/PanelUnlockInfo/PanelContent/ScrollViewUnlockInfo/Viewport/Content").transform;
		Press(rows.GetChild(2), "PanelLock/Buttonunlock");	// the 2nd row (level 7): the next to unlock
		Engine.Click("UIPublicMain/CanvasPublic/PanelTipMore/PanelContent/PanelBtns/ButtonHuoDe");
		Assert.True(UIPanelShangCheng.instance.ShowState, "shop");
		Assert.Equal(0, me.m_lDiamond);
	}

	// J16-J19: the prop panel's buttons for the props of the hall's table (3-6), each used: lock (209, 129 back), freeze
	// (208, 128), power bullet (210, 131), speed-up (219, 155); each reply takes one of the prop
	[Fact]
	public void Props()
	{
		PlayerCtr me = ToRoom("play2");
		Transform list = Engine.Find("UICtr/PanelProps/PanelPropList").transform;
		Assert.Equal(5, list.childCount);	// the template row, then props 3, 4, 5, 6
		for (int i = 1; i <= 4; i++)
			Press(list.GetChild(i), "ButtonItem");
		Assert.True(GameRun.Until(() => DataStorage.GetUserPropCount(3) == 9 && DataStorage.GetUserPropCount(4) == 9 && DataStorage.GetUserPropCount(5) == 9 && DataStorage.GetUserPropCount(6) == 9, 100), "used");
		Assert.True(me.IsPowerBullet(), "power bullet");
	}

	// J20: the torpedo list (each type in the hall's table), a type picked (218, 151 back), aimed and fired (216; 145 and
	// 147 back): the fish nearest the blast taken, the torpedo's gold paid, one torpedo used
	[Fact]
	public void Torpedo()
	{
		PlayerCtr me = ToRoom("play3");
		Assert.True(GameRun.Until(() => GameLogic.s_dtyFishClones.Count > 0, 300), "fish");
		Engine.Click("UICtr/PanelYuLei/ButtonShowYuLeiList");
		Press(Engine.Find("UICtr/PanelYuLei/PanelYuLeiList").transform.GetChild(4), "ButtonItem");	// after the arrow, the template, the rate row and type 15: type 9
		Assert.True(GameRun.Until(() => Engine.Find("UICtr/PanelYuLeiUse/ItemYuLeiUse(Clone)/PanelSelf") != null, 100), "aiming");
		long lGold = me.GetGoldTotal();
		int nFish = GameLogic.s_dtyFishClones.Count;
		Engine.Mouse(new Vector3(640, 378, 0), false);
		Engine.Click("UICtr/PanelYuLeiUse/ItemYuLeiUse(Clone)/PanelSelf/ButtonFire");
		Assert.True(GameRun.Until(() => me.GetGoldTotal() == lGold + 10000 && DataStorage.GetUserPropCount(9) == 9, 300), "paid");
		Assert.True(UIGamePanelShowGetGold.instance.ShowState, "the gold shown");
	}

	// The test builds' auto-play panel: with "stop fire above a level" on, auto fire (220, 108 back) is switched off again
	[Fact]
	public void AutoTestStopsAutoFire()
	{
		PlayerCtr me = ToRoom("play7");
		Engine.Click(Seat + "PanelPlayerInfoSelf/ButtonAutoFire");
		Assert.True(GameRun.Until(() => me.m_bAutoFire, 100), "auto fire on");
		Engine.Click("GameAutoTest/m_btnShow");
		Engine.Click("GameAutoTest/m_tgEnableAuto");
		Engine.Click("GameAutoTest/m_tgEnableStopFireLevel1");
		Engine.Type("GameAutoTest/m_inputAutoStopFireLevel", "1");
		Assert.True(GameRun.Until(() => !me.m_bAutoFire, 300), "auto fire stopped");
	}

	// J12-J15: a mission shown (its fish, count and time), its reward (the item gone), the level-up reward, the crit period,
	// bankruptcy relief claimed (215, 143 back)
	[Fact]
	public void MissionLevelUpCritAndRelief()
	{
		PlayerCtr me = ToRoom("play4");
		long lGold = me.GetGoldTotal();
		Push(CMD_GameScene.SUB_S_SEND_MISSION, new CMD_GameScene.CMD_S_Send_Mission { mission_bird_type_ = 1, mission_bird_count_ = 3, mission_time_ = 60, mission_reward_ = 500 });
		Transform missions = Engine.Find("UICtr/PanelMission").transform;
		Assert.True(GameRun.Until(() => missions.childCount == 1, 100), "mission");
		Transform item = missions.GetChild(0);
		Assert.Equal("x3", item.Find("TextCount").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("60s", item.Find("TextTime").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(AssetsLoadCtr.c_sSPFishType + 1, item.Find("ImageFish").GetComponent<UnityEngine.UI.Image>().sprite.name);
		Push(CMD_GameScene.SUB_S_COMPULETE_MISSION, new CMD_GameScene.CMD_S_Compulete_Mission { mission_reward_ = 500 });
		Assert.True(GameRun.Until(() => me.GetGoldTotal() == lGold + 500 && !item.gameObject.activeInHierarchy, 100), "mission reward");

		Push(CMD_GameScene.SUB_S_LEVEL_UP_SCORE, new CMD_GameScene.CMD_S_Level_Up_Score { level_ = 2, focus_count_ = 1, daimond_count_ = 5, user_level_ = 2 });
		Assert.True(GameRun.Until(() => UIGamePanelLevelUp.instance.ShowState, 100), "level up");
		Assert.Equal(2, DataStorage.FishParamResult.nGameLevel);

		Push(CMD_GameScene.SUB_S_LUCKY_POOL_START, new CMD_GameScene.CMD_S_Lucky_Pool_Start { hold_time_ = 5 });
		Assert.True(GameRun.Until(() => UIGamePanelBaoJi.instance.ShowState, 100), "crit");
		Push(CMD_GameScene.SUB_S_LUCKY_POOL_END, new CMD_GameScene.CMD_S_Lucky_Pool_End { total_gold_ = 800 });
		Assert.True(GameRun.Until(() => Engine.Find("UICtr/PanelBaoJiEnd/TextGold").GetComponent<UnityEngine.UI.Text>().text == "800" && Engine.Find("UICtr/PanelBaoJiEnd").activeSelf, 100), "crit end");

		Push(CMD_GameScene.SUB_S_RELIEF_GOLD, new CMD_GameScene.CMD_S_Relief_Gold { relief_gold_ = 2000, last_time_ = 1 });
		Assert.True(GameRun.Until(() => UIGamePanelReliefGold.instance.ShowState && me.GetGoldTotal() == 0, 100), "bankrupt");
		Assert.True(GameRun.Until(() => me.GetGoldTotal() == 2000, 300), "relief");
	}

	// J23: chat opened from the seat, an emoticon sent (600, 500 back: shown at the seat), then a phrase; the seat's
	// anchors placed as the scene has them beside the seat (the code shows nothing at an anchor left at zero)
	[Fact]
	public void ChatEmoticonAndPhrase()
	{
		ToRoom("play6");
		const string sChat = "UICtr/PanelChat/PanelContent/PanelChatContent/", sShow = "UICtr/PanelChatShow/";
		Engine.Click(Seat + "PanelPlayerInfoSelf/ButtonChat");
		Assert.True(UIGamePanelChat.instance.ShowState, "chat");
		Engine.Click(sChat + "ScrollViewEmoticons/Viewport/Content/Item(Clone)");	// emoticon 1 (2 wants VIP 1 and has no sprite)
		Assert.True(GameRun.Until(() => Engine.Find(sShow + "PanelChatEmoticon(Clone)") != null && !UIGamePanelChat.instance.ShowState, 100), "emoticon shown");
		Assert.Equal(AssetsLoadCtr.c_sSPChatEmoticon + 1, Engine.Find(sShow + "PanelChatEmoticon(Clone)/ImageEmoticon").GetComponent<UnityEngine.UI.Image>().sprite.name);

		Engine.Click(Seat + "PanelPlayerInfoSelf/ButtonChat");
		Engine.Click(sChat + "ScrollViewPhrases/Viewport/Content/Item(Clone)");
		Assert.True(GameRun.Until(() => Engine.Find(sShow + "PanelChatPhrases(Clone)") != null, 100), "phrase shown");
		Assert.Equal("你好！", Engine.Find(sShow + "PanelChatPhrases(Clone)/TextPhrases").GetComponent<UnityEngine.UI.Text>().text);
		Assert.True(GameRun.Until(() => Engine.Find(sShow + "PanelChatEmoticon(Clone)") == null, 10), "the seat's emoticon replaced");
	}

	// J22: the raffle: the pool and its steps pushed, the button, the draw confirmed, a card picked (230, 176 back: the prize)
	[Fact]
	public void Raffle()
	{
		ToRoom("play5");
		Push(CMD_GameScene.SUB_S_GOLDEN_POOL_PARAM, new CMD_GameScene.CMD_S_Golden_Param { fish_count_ = 100, golden_pool_ = 5000 });
		GameRun.Servers.Room.SendAll(GlobalFrame.MDM_GF_GAME, CMD_GameScene.SUB_S_GOLDEN_RAFFLE_CONFIG_START);
		Push(CMD_GameScene.SUB_S_GOLDEN_RAFFLE_CONFIG_LIST, new CMD_GameScene.CMD_S_Golden_Raffle_Step { name_ = new byte[32], step_type_ = 1, fish_count_ = 50, golden_pool_ = 1000, reward_count_ = 3, prop_item_ = new GlobalDef.tagPropItemInfo[9] });
		GameRun.Servers.Room.SendAll(GlobalFrame.MDM_GF_GAME, CMD_GameScene.SUB_S_GOLDEN_RAFFLE_CONFIG_END);
		Assert.True(GameRun.Until(() => GameLogic.s_bCanChouJiang, 100), "raffle ready");
		Engine.Click("UICtr/PanelChouJiangBtn/ButtonChouJiang");
		Engine.Click("UICtr/PanelChoujiang/PanelContent/ButtonChouJiang");
		Engine.Click("UIPublicMain/CanvasPublic/PanelTipMore/PanelContent/PanelBtns/ButtonSure");
		Assert.True(UIGamePanelChouJiangShow.instance.ShowState, "cards");
		Engine.Frames(100);
		Engine.Click("UICtr/PanelChoujiangShow/PanelContent/PanelKaPaiList/PanelKaPai(Clone)/Button");
		Assert.True(GameRun.Until(() => !GameLogic.s_bCanChouJiang && DataStorage.GoldenParam.golden_pool_ == 0, 100), "prize, the pool spent");
	}

	// J21: the mora game, offered on entering (223 → 161: the small-game button), opened (224; 162, 163, 164 back), a punch
	// each inning (225; 165, then 164 or at the last 166 back), its gold paid at the end
	[Fact]
	public void Mora()
	{
		PlayerCtr me = ToRoom("play9");
		Assert.True(GameRun.Until(() => UIGamePanelBtns.instance.BtnSmallGameShowState, 300), "small-game button");
		long lGold = me.GetGoldTotal();
		Engine.Click("UICtr/PanelBtns/PanelSmallGame/ButtonSmallGame");
		Assert.True(GameRun.Until(() => UIGamePanelMora.instance.ShowState && !UIGamePanelBtns.instance.BtnSmallGameShowState, 100), "mora");
		for (int i = 0; i < 3; i++)
		{
			Engine.Frames(300);
			Engine.Click("UICtr/PanelMora/PanelContent/PanelPunchBtns/ButtonQuan");
		}
		Assert.True(GameRun.Until(() => me.GetGoldTotal() == lGold + 4000, 1000), "mora gold");	// innings 1 and 3 won
		Assert.True(GameRun.Until(() => !UIGamePanelMora.instance.ShowState, 300), "mora closed");
	}

	// J25: the menu's items: the fish catalogue, the online reward, the settings (leaving is the table's job)
	[Fact]
	public void MenuItems()
	{
		ToRoom("play8");
		const string sMenu = "UICtr/PanelMenu/ImageButtom/PanelList/";
		Engine.Click("UICtr/PanelMenu/ButtonShow");
		Engine.Click(sMenu + "ButtonFishs");
		Assert.True(UIGamePanelYuZhong.instance.ShowState, "fish catalogue");
		Engine.Click(sMenu + "ButtonPay");
		Assert.True(UIGamePanelOnline.instance.ShowState, "online reward");
		Engine.Click(sMenu + "ButtonSet");
		Assert.True(UIPublicPanelGameSet.instance.ShowState, "settings");
	}
}
