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

	// A click on a row of a list whose rows share one name (a path cannot tell them apart)
	static void Press(Transform row, string sButton)
	{
		GameObject go = row.Find(sButton).gameObject;
		go.GetComponent<CustomEventTrigger>().OnPointerClick(null);	// the row's handler is the one or the other
		go.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Engine.Frame();
	}

	static string Seat { get { return "GameLogic/players/Player" + GameLogic.s_iSelfChairID + "/PanelHasPlayer/"; } }

	// The seat at VIP 0's VIP-plus level (0, rate 1), a higher one asked (222) and refused; the next cannon level
	// unlocked from the tab (213, 136 back: diamonds paid, the level's bet taken), the bet down
	// and up (202, 106 back), the gun skin (205, 123 back), the VIP-plus list opened from the seat; unlocking on until the
	// diamonds are too few, then the unlock list offers the shop
	[Fact]
	public void BetSkinAndVipPlus()
	{
		PlayerCtr me = ToRoom("play1");
		const string sTab = "UICtr/PanelUnlockParent/popupParent/HideParent/";
		Assert.Equal(0, me.m_nNowUnlockCannonType);	// the hall's lock level 1
		Assert.True(Engine.Find("UICtr/PanelUnlockParent").activeSelf, "unlock tab");
		GameLogic.instance.ClientChangeVipPlusLevel(1);	// VIP 0: a VIP-plus level above it is not applied (the unlock's reply follows)
		Engine.Click(sTab + "PanelPresent/ButtonUnlockAlready");
		Assert.True(GameRun.Until(() => me.m_nNowUnlockCannonType == 1 && me.GetCannonType() == 1, 100), "unlocked");
		Assert.Equal(0, me.GetCannonLevel());
		Assert.Equal("x1", Engine.Find(Seat + "PanelPlayerInfoSelf/TextVipPlus").GetComponent<UnityEngine.UI.Text>().text);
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

	// The prop panel's buttons for the props of the hall's table (3-6), each used: lock (209, 129 back), freeze
	// (208, 128), power bullet (210, 131), speed-up (219, 155); each reply takes one of the user's 10; the freeze used on
	// until none is left, then paid with its diamond price (2 diamonds; not the lock, whose locked fire catches fish, and a
	// level up gives a lock and diamonds)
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
		for (int n = 8; n >= -1; n--)
		{
			Engine.Frames(310);	// the freeze lasts 10 s
			long lDiamond = me.m_lDiamond;
			Press(list.GetChild(2), "ButtonItem");
			Assert.True(GameRun.Until(() => DataStorage.GetUserPropCount(4) == Math.Max(n, 0) && me.m_lDiamond == lDiamond - (n < 0 ? 2 : 0), 100), "freeze " + n);
		}
	}

	// The torpedo list (each type in the hall's table), a type picked (218, 151 back), aimed and fired (216; 145 and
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
		Engine.Frames(200);
		Engine.Click("UICtr/PanelYuLei/ButtonShowYuLeiList");	// a mini torpedo (15) pays its own type's gold
		Press(Engine.Find("UICtr/PanelYuLei/PanelYuLeiList").transform.GetChild(3), "ButtonItem");
		Assert.True(GameRun.Until(() => Engine.Find("UICtr/PanelYuLeiUse/ItemYuLeiUse(Clone)/PanelSelf") != null, 100), "aiming 15");
		Engine.Click("UICtr/PanelYuLeiUse/ItemYuLeiUse(Clone)/PanelSelf/ButtonFire");
		Assert.True(GameRun.Until(() => me.GetGoldTotal() == lGold + 15000 && DataStorage.GetUserPropCount(15) == 9, 300), "paid 15");
		Assert.True(GameRun.Until(() => GlobalUnits.s_gUserData.lGameGold == me.GetGoldTotal(), 100), "the room's score on the seat");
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

	// Fire held at the fish from the sit: the mission given at the sit (134: 2 of fish 1) and done (135, the
	// next mission given: 3 of them), a level up (137), the lucky period (169; 170 at its end), a diamond and a torpedo dropped (139,
	// 146), prize fish filling the golden pool (175) until the raffle draws (230; 176: step 1's prize, 2 locks); the room's
	// score and the seat's gold agree
	[Fact]
	public void MissionLevelUpCritDropsAndRaffle()
	{
		PlayerCtr me = ToRoom("play4");
		Transform missions = Engine.Find("UICtr/PanelMission").transform;
		Assert.True(GameRun.Until(() => missions.childCount == 1, 100), "mission");
		Assert.Equal("x2", missions.GetChild(0).Find("TextCount").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(AssetsLoadCtr.c_sSPFishType + 1, missions.GetChild(0).Find("ImageFish").GetComponent<UnityEngine.UI.Image>().sprite.name);
		long lDiamond = me.m_lDiamond;
		int nYuLei = DataStorage.GetUserPropCount(15);
		bool bLevelUp = false, bCrit = false, bCritEnd = false, bMission = false;
		Assert.True(GameRun.Until(() =>
		{
			foreach (GameObject fish in GameLogic.s_dtyFishClones.Values)	// held fire, aimed at a fish on screen
				if (Util.IsInScene(fish.transform.position)) { Engine.Mouse(GameTests.ScreenOf(fish.transform.position), true); break; }
			bLevelUp |= UIGamePanelLevelUp.instance.ShowState;
			bCrit |= UIGamePanelBaoJi.instance.ShowState;
			bCritEnd |= Engine.Find("UICtr/PanelBaoJiEnd").activeSelf;
			bMission |= missions.childCount > 0 && missions.GetChild(0).Find("TextCount").GetComponent<UnityEngine.UI.Text>().text == "x3";	// the next mission
			int nLevel = DataStorage.FishParamResult.nGameLevel;	// level n gave n diamonds
			return bLevelUp && bCrit && bCritEnd && bMission && me.m_lDiamond > lDiamond + (nLevel * (nLevel + 1) / 2 - 1) && DataStorage.GetUserPropCount(15) > nYuLei && GameLogic.s_bCanChouJiang;
		}, 20000, true), "played: level " + bLevelUp + ", crit " + bCrit + ", crit end " + bCritEnd + ", mission " + bMission);
		Engine.Mouse(new Vector3(640, 378, 0), false);
		Assert.True(GameRun.Until(() => GlobalUnits.s_gUserData.lGameGold == me.GetGoldTotal(), 300), "the room's score on the seat");
		// the hall's fish parameters follow the catches: the level reached, its need from the level table, the experience within it
		CMD_Plaza.CMD_GP_Fish_Param_Result param = DataStorage.FishParamResult;
		Assert.True(GameRun.Until(() => (param = DataStorage.FishParamResult).nUpValue == DataStorage.FishGameLevelDty[param.nGameLevel], 300), "level " + param.nGameLevel + ": " + param.nExperience + "/" + param.nUpValue);
		Assert.True(param.nGameLevel > 1 && param.nExperience < param.nUpValue);

		int nLocks = DataStorage.GetUserPropCount(3);
		Engine.Click("UICtr/PanelChouJiangBtn/ButtonChouJiang");
		Engine.Click("UICtr/PanelChoujiang/PanelContent/ButtonChouJiang");
		Engine.Click("UIPublicMain/CanvasPublic/PanelTipMore/PanelContent/PanelBtns/ButtonSure");
		Assert.True(UIGamePanelChouJiangShow.instance.ShowState, "cards");
		Engine.Frames(100);
		Engine.Click("UICtr/PanelChoujiangShow/PanelContent/PanelKaPaiList/PanelKaPai(Clone)/Button");
		Assert.True(GameRun.Until(() => !GameLogic.s_bCanChouJiang && DataStorage.GetUserPropCount(3) == nLocks + 2, 100), "step 1's prize, its fish spent");
	}

	// A user whose gold has run out: the relief offered at the sit (142: the seat bankrupt, the panel counting down),
	// then claimed (215; 143 back: the VIP table's 2000 for VIP 2, in the record and on the seat)
	[Fact]
	public void Relief()
	{
		GameRun.Servers.SetUserGold(StandInServers.UserIDOf("play10"), 0);
		PlayerCtr me = ToRoom("play10");
		Assert.True(GameRun.Until(() => UIGamePanelReliefGold.instance.ShowState && me.GetGoldTotal() == 0, 300), "bankrupt");
		Assert.True(GameRun.Until(() => me.GetGoldTotal() == 2000 && GlobalUnits.s_gUserData.lGameGold == 2000, 900), "relief");
	}

	// Chat opened from the seat, an emoticon sent (600, 500 back: shown at the seat), then a phrase; the seat's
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

	// The mora game, offered on entering (223 → 161: the small-game button), opened (224; 162, 163, 164 back), a punch
	// each inning (225; 165, the fish's own punch and the result by the rules, then after a pause 164, or at the last 166);
	// what was won paid at the end, the room's score and the seat's gold alike
	[Fact]
	public void Mora()
	{
		PlayerCtr me = ToRoom("play9");
		Assert.True(GameRun.Until(() => UIGamePanelBtns.instance.BtnSmallGameShowState, 300), "small-game button");
		long lGold = me.GetGoldTotal();
		Engine.Click("UICtr/PanelBtns/PanelSmallGame/ButtonSmallGame");
		Assert.True(GameRun.Until(() => UIGamePanelMora.instance.ShowState && !UIGamePanelBtns.instance.BtnSmallGameShowState, 100), "mora");
		for (int i = 1; i <= 3; i++)
		{
			Assert.True(GameRun.Until(() => Engine.Find("UICtr/PanelMora/PanelContent/PanelPunchBtns").activeSelf, 1000), "inning " + i);
			Engine.Click("UICtr/PanelMora/PanelContent/PanelPunchBtns/ButtonQuan");
			Assert.True(GameRun.Until(() => !Engine.Find("UICtr/PanelMora/PanelContent/PanelPunchBtns").activeSelf, 100), "punched " + i);
		}
		Assert.True(GameRun.Until(() => !UIGamePanelMora.instance.ShowState, 1000), "mora closed");
		Assert.True(GameRun.Until(() => GlobalUnits.s_gUserData.lGameGold == me.GetGoldTotal(), 300), "the room's score on the seat");
		Assert.Contains(me.GetGoldTotal() - lGold, new long[] { 0, 1000, 2000, 3000, 4000, 5000, 6000 });	// innings won of 1000, 2000, 3000
	}

	// Another user at the table, the room link dropped: after the reconnect the table's
	// others are seated again, its gold on its seat
	[Fact]
	public void ReconnectSeatsTheOthersAgain()
	{
		ToRoom("play11");
		GameRun.Servers.SeatOtherUser(9002, true);
		Assert.True(GameRun.Until(() => GameLogic.s_dtyPlayers.ContainsKey(1), 300), "other seated");
		GameRun.Servers.Room.DropAll();
		Assert.True(GameRun.Until(() => MsgGameDeal.instance.ReConnectState, 300), "reconnecting");
		Assert.True(GameRun.Until(() => !MsgGameDeal.instance.ReConnectState && GameLogic.s_dtyPlayers.ContainsKey(1) && GameLogic.s_dtyPlayers[1].GetGoldTotal() == 1000000, 600), "other seated again");
		GameRun.Servers.SeatOtherUser(9002, false);
		Assert.True(GameRun.Until(() => !GameLogic.s_dtyPlayers.ContainsKey(1), 300), "other left");
	}

	// The menu's items: the fish catalogue, the online reward, the settings (leaving is the table's job)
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
