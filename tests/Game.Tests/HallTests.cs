using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HallTests
{
	// Logs an account in and runs until the hall (scene 3) is up with its islands.
	internal static void ToHall(string sAccount, bool bGuest = false)
	{
		GameRun.Start();
		Assert.True(GameRun.Until(() => Application.loadedLevel == 1 && LoginConnectCtr.instance != null, 300), "login scene");
		if (bGuest)
			LoginConnectCtr.instance.UserQuickLogin(sAccount);
		else
			LoginConnectCtr.instance.UserLogin(DataStorage.EmLogonType.Y91, sAccount, "pwd");
		Assert.True(GameRun.Until(() => Application.loadedLevel == 3 && UIPlaza.instance != null, 1500), "hall scene");
		// shown by UIPanelPersonInfo.Start, then (a returning player) by the hall's gold and diamond reply
		Assert.True(GameRun.Until(() => !string.IsNullOrEmpty(Text("UIPlaza/PanelMain/PanelPersonInfo/PanelDiamond/TextNum")) && (GlobalUnits.s_gUserData.nFirstLogon == 1 || Text("UIPlaza/PanelMain/PanelPersonInfo/PanelDiamond/TextNum") != "0"), 300), "diamonds");
		Engine.Frames(30);
	}

	static string Text(string path)
	{
		GameObject go = Engine.Find(path);
		return go == null ? null : go.GetComponent<Text>().text;
	}

	static bool Shown(string path)
	{
		GameObject go = Engine.Find(path);
		return go != null && go.activeInHierarchy;
	}

	// A tap on the screen point of an island (the camera looks along +z from the origin).
	static void TapIsland(int nId)
	{
		Vector3 p = TempPool3DIsland.instance.Get3DIsland(nId).transform.position;
		float t = Mathf.Tan(30f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
		Vector3 screen = new Vector3((p.x / p.z / (t * aspect) + 1f) * 0.5f * Screen.width, (p.y / p.z / t + 1f) * 0.5f * Screen.height, 0f);
		Engine.Mouse(screen, true);
		Engine.Frame();
		Engine.Mouse(screen, false);
		Engine.Frames(15);
	}

	[Fact]
	public void HallOpensAfterLogin()
	{
		ToHall("hall1");
		Assert.Equal("hall1", Text("UIPlaza/PanelMain/PanelPersonInfo/PanelInfo/TextName"));
		Assert.Equal("1000000", Text("UIPlaza/PanelMain/PanelPersonInfo/PanelGold/TextNum"));
		// a new account's first logon (an account logon, as a guest's): the new-player reward, not the sign-in
		Assert.True(GameRun.Until(() => Shown("UIPlaza/PanelQiHang"), 200), "first-logon reward");
		Assert.False(Shown("UIPlaza/PaneAllQianDaoReward"));
	}

	[Fact]
	public void IslandsShowRequirementsUnlockAndEnterARoom()
	{
		ToHall("hall2");
		Engine.Click("UIPlaza/PanelQiHang/PanelContent/ButtonPay");	// the new player takes the first-logon reward: the hall's gold and diamonds follow
		Assert.True(GameRun.Until(() => Text("UIPlaza/PanelMain/PanelPersonInfo/PanelDiamond/TextNum") == "100", 200), "diamonds");
		TapIsland(2);   // needs a 30 cannon: its requirements
		Assert.Equal("30倍炮以上", Text("UIPlaza/PanelRoomMsg/PanelItem/TextPao"));
		Assert.Equal("1万鱼币以上", Text("UIPlaza/PanelRoomMsg/PanelItem/TextGold"));
		TapIsland(2);   // the cannon is too low: the quick unlock is offered
		Assert.True(Engine.Find("UIPlaza/PanelQuickUnlock").activeInHierarchy);
		string sCost = Text("UIPlaza/PanelQuickUnlock/PanelContent/TextDiamond");	// what the panel asks: the lock table's costs of the levels passed
		Engine.Click("UIPlaza/PanelQuickUnlock/PanelContent/ButtonSure");
		Assert.True(GameRun.Until(() => DataStorage.FishParamResult.nBulletValue == 30, 200), "unlocked");
		Assert.Equal("x10", sCost);
		Assert.Equal("90", Text("UIPlaza/PanelMain/PanelPersonInfo/PanelDiamond/TextNum"));
		Engine.Frames(30);
		TapIsland(1);
		Assert.Equal("1倍炮以上", Text("UIPlaza/PanelRoomMsg/PanelItem/TextPao"));
		TapIsland(1);   // the second tap enters the room: room logon, then the loading scene
		Assert.True(GameRun.Until(() => Application.loadedLevel == 2 || Application.loadedLevel == 4, 600), "room entered");
	}

	[Fact]
	public void QuickStartEntersARoom()
	{
		ToHall("hall3");
		Engine.Click("UIPlaza/m_btnQuickStart");
		Assert.True(GameRun.Until(() => Application.loadedLevel == 4 && GameLogic.instance != null, 900), "room entered");
		Assert.Equal(1, DataStorage.RoomInIslandID);
		// room 1's exit prompt: the vouchers still wanted for the cheapest phone credit, and a way out
		Engine.Key("Escape");
		Assert.True(GameRun.Until(() => Shown("UIPublicMain/CanvasPublic/PanelTipExit/PanelContent/ButtonLiKai"), 100), "exit prompt");
		Assert.Equal("您只差10话费券，即可领取1元话费，不再玩会吗？", Text("UIPublicMain/CanvasPublic/PanelTipExit/PanelContent/Text"));
		Engine.Click("UIPublicMain/CanvasPublic/PanelTipExit/PanelContent/ButtonLiKai");
		Assert.True(GameRun.Until(() => Application.loadedLevel == 3 && UIPlaza.instance != null, 600), "back in the hall");
	}

	static void Gold(string sGold, string sWhat)
	{
		Assert.True(GameRun.Until(() => Text("UIPlaza/PanelMain/PanelPersonInfo/PanelGold/TextNum") == sGold, 200), sWhat);
	}

	[Fact]
	public void SignInAndLoginRewards()
	{
		ToHall("hall4");
		ToHall("hall4");	// the second logon: the pop-ups of a returning player, each after the last is closed
		const string sQianDao = "UIPlaza/PaneAllQianDaoReward/PanelContent/";
		Assert.True(GameRun.Until(() => Shown(sQianDao + "ButtonGet"), 200), "sign-in");
		Engine.Click(sQianDao + "ButtonGet");   // day 1 of the consecutive sign-in, the 1st day in all
		Gold("1001000", "day 1 reward");
		Assert.True(Shown("UIPublicMain/CanvasPublic/PanelGetItem/PanelContent/PanelRewardList/Item(Clone)"), "reward shown");
		Assert.True(Shown(sQianDao + "ImageGot"));
		Engine.Click(sQianDao + "ButtonExit");
		// no month card (unpaid): its reward is not offered, the seven-day gift comes next
		Assert.True(GameRun.Until(() => Shown("UIPlaza/PanelQiRiLiBao2"), 200), "seven-day gift");
		Assert.False(Shown("UIPlaza/PanelYueKaLogonReward"));
		Engine.Click("UIPlaza/PanelQiRiLiBao2/PanelContent/ScrollView/Viewport/Content/Item(Clone)/ButtonGet");   // day 1
		Gold("1003000", "seven-day gift of day 1");
		Assert.False(Shown("UIPlaza/PanelQiRiLiBao2/PanelContent/ScrollView/Viewport/Content/Item(Clone)/ButtonGet"));
	}

	[Fact]
	public void FirstLogonRewardLeadsIntoARoom()
	{
		ToHall("guest-hall5", true);
		Assert.True(GameRun.Until(() => Shown("UIPlaza/PanelQiHang"), 200), "first-logon reward");
		Assert.False(Shown("UIPlaza/PaneAllQianDaoReward"));
		const string sGuide = "UIPublicMain/CanvasPublic/PanelXSYD/";
		Assert.Equal(1, DataStorage.FresherGuideResult.nFishGuideNew & (int)UIPublicPanelXSYD.EnGuideType1.QiHang);   // the guide's first step
		Engine.Click(sGuide + "PanelXSYDItemModel1(Clone)/ButtonClick");   // the guide's tap takes the reward
		Assert.True(GameRun.Until(() => Engine.Find("UIPublicMain/CanvasPublic/PanelGetItem/PanelContent/PanelRewardList").transform.GetComponentsInChildren<UIPublicItemGetItem>().Length == 2, 300), "got: two torpedoes");
		Assert.Equal(11, DataStorage.GetUserPropCount(12));	// with the 10 of a new account
		Engine.Click("UIPublicMain/CanvasPublic/PanelGetItem/PanelContent/ButtonBlack");
		Assert.True(GameRun.Until(() => Shown(sGuide + "PanelXSYDItemModel2(Clone)/ButtonClick"), 200), "island guide");
		Engine.Click(sGuide + "PanelXSYDItemModel2(Clone)/ButtonClick");   // island 1 chosen
		Engine.Frames(30);
		Engine.Click(sGuide + "PanelXSYDItemModel2(Clone)/ButtonClick");   // and entered
		Assert.True(GameRun.Until(() => Application.loadedLevel == 2 || Application.loadedLevel == 4, 600), "room entered");
		Assert.Equal(1, DataStorage.RoomInIslandID);
	}

	[Fact]
	public void VipRewardAndRankings()
	{
		ToHall("hall6");
		const string sVip = "UIPlaza/PanelVip2/PanelContent/";
		Engine.Click("UIPlaza/PanelMain/PanelFuncBtns1/Vip_0/Button");
		Assert.Equal("0/100", Text(sVip + "PanelVipPay/TextProgress"));	// unpaid: VIP 0, VIP 1's gift out of reach
		Assert.False(Shown(sVip + "ButtonLingQu"));
		GameRun.Servers.SetUserVip(StandInServers.UserIDOf("hall6"), 2, 500, 0);	// as a payment would
		ToHall("hall6");
		Engine.Click("UIPlaza/PanelMain/PanelFuncBtns1/Vip_0/Button");
		Assert.Equal("VIP 2", Text(sVip + "TextVIP"));      // the player's level, 500 of the 900 to the next
		Assert.Equal("500/900", Text(sVip + "PanelVipPay/TextProgress"));
		Engine.Click(sVip + "ButtonLingQu");                // VIP 2's one-time gift
		Gold("1020000", "VIP 2 gift");
		Assert.False(Shown(sVip + "ButtonLingQu"));
		Engine.Click(sVip + "ButtonRight");                 // VIP 3 is not reached: no gift to take
		Assert.Equal("VIP 3", Text(sVip + "TextVIP"));
		Assert.False(Shown(sVip + "ButtonLingQu"));
		Engine.Click(sVip + "ButtonExit");
		Engine.Click("UIPlaza/PanelMain/PanelFuncBtns2/Ranking_2/Button");
		const string sList = "UIPlaza/PanelRankingList/PanelContent/PanelScrollViewList/ScrollView_";
		Assert.True(GameRun.Until(() => Text(sList + "0/Viewport/Content/Item(Clone)/TextName") != null, 200), "gold ranking");
		Engine.Click("UIPlaza/PanelRankingList/PanelContent/PanelBtnList/Button_2/ButtonItem");   // the torpedo tab
		Assert.True(GameRun.Until(() => Shown(sList + "2/Viewport/Content/Item(Clone)"), 200), "torpedo ranking");
		Assert.False(Shown(sList + "0"));
		// the experience tab: each row's experience within its level, shown on the level table's figures up to it, in order
		Engine.Click("UIPlaza/PanelRankingList/PanelContent/PanelBtnList/Button_1/ButtonItem");
		Assert.True(GameRun.Until(() => Shown(sList + "1/Viewport/Content/Item(Clone)"), 200), "experience ranking");
		Assert.Equal(25, DataStorage.FishGameLevelDty.Count);
		long lLast = long.MaxValue;
		foreach (CMD_Plaza.tagTopInfo top in DataStorage.TotalRankingList[CMD_Plaza.enTopType.enTop_Exp])
		{
			long lTotal = DataStorage.GetTotalExp(top.nGameLevel) + top.nScore;
			Assert.True(lTotal <= lLast, "in order");
			lLast = lTotal;
		}
	}

	[Fact]
	public void ProfileNoticesSettingsAndActivities()
	{
		ToHall("hall7");
		Engine.Click("UIPlaza/PanelMain/PanelPersonInfo/PanelInfo/ButtonHead");
		const string sInfo = "UIPlaza/PanelPersonalInfo/PanelPersonalInfo/PanelContent/";
		Assert.Equal("hall7", Text(sInfo + "PanelPerson/TextNickName"));
		Assert.Equal("1000000", Text(sInfo + "PanelGold/TextGoldCount"));
		Assert.Equal("0/20", Text(sInfo + "PanelGameLevel/TextExp"));	// level 1: none yet of the level table's 20 to level 2
		Assert.True(GameRun.Until(() => Shown(sInfo + "PanelYueKaGuiZu/PanelNoYueKa"), 30), "no month card");
		Assert.True(Shown(sInfo + "PanelVIP/PanelNoVIP"));
		Engine.Click(sInfo + "ButtonExit");
		Engine.Click("UIPlaza/m_goBtnNotice");
		Assert.True(Shown("UIPlaza/PanelNotice/PanelContent"));
		Engine.Click("UIPlaza/PanelNotice/PanelContent/ButtonExit");
		Engine.Click("UIPlaza/m_goBtnHelp");
		Assert.True(Shown("UIPlaza/PanelHelp/PanelContent"));
		Engine.Click("UIPlaza/PanelHelp/PanelContent/ButtonExit");
		Engine.Click("UIPlaza/m_goBtnKefu");      // customer service, after a confirmation
		Assert.Equal("您正在联系客服，是否有问题需要反馈？", Text("UIPublicMain/CanvasPublic/PanelTip/PanelContent/Text"));
		Engine.Click("UIPublicMain/CanvasPublic/PanelTip/PanelContent/PanelBtns/ButtonSure");
		Engine.Click("UIPlaza/PanelMain/PanelFuncBtns2/Activity_0/Button");
		Assert.True(Shown("UIPlaza/PanelActivity/PanelContent"));
		Engine.Click("UIPlaza/PanelMain/PanelFuncBtns1/Share_6/Button");	// the share reward the hall sent at logon
		Assert.Equal("X5000", Text("UIPlaza/PanelShareReward/PanelContent/PanelRewardList/Item(Clone)/TextCount"));
	}

	[Fact]
	public void ExitToTheLoginScreen()
	{
		ToHall("hall8");
		Engine.Click("UIPlaza/btnTipExit");
		Assert.Equal("确定要退出游戏吗？", Text("UIPublicMain/CanvasPublic/PanelTipExit/PanelContent/Text"));
		Engine.Click("UIPublicMain/CanvasPublic/PanelTipExit/PanelContent/ButtonSure");
		Assert.True(GameRun.Until(() => Application.loadedLevel == 1 && Engine.Find("UILogin") != null, 300), "login screen");
	}
}
