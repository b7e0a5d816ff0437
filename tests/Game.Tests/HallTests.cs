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
		Assert.True(GameRun.Until(() => !string.IsNullOrEmpty(Text("UIPlaza/PanelMain/PanelPersonInfo/PanelDiamond/TextNum")) && (bGuest || Text("UIPlaza/PanelMain/PanelPersonInfo/PanelDiamond/TextNum") != "0"), 300), "diamonds");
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
		Assert.Equal("100", Text("UIPlaza/PanelMain/PanelPersonInfo/PanelDiamond/TextNum"));
		// the pop-ups of a returning player, each after the last is closed: sign-in, month-card reward, seven-day gift
		foreach (string sPanel in new[] { "UIPlaza/PaneAllQianDaoReward", "UIPlaza/PanelYueKaLogonReward", "UIPlaza/PanelQiRiLiBao2" })
		{
			Assert.True(GameRun.Until(() => Shown(sPanel), 200), sPanel);
			Engine.Click(sPanel + "/PanelContent/ButtonExit");
		}
	}

	[Fact]
	public void IslandsShowRequirementsUnlockAndEnterARoom()
	{
		ToHall("hall2");
		TapIsland(2);   // needs a 30 cannon: its requirements
		Assert.Equal("30倍炮以上", Text("UIPlaza/PanelRoomMsg/PanelItem/TextPao"));
		Assert.Equal("1万鱼币以上", Text("UIPlaza/PanelRoomMsg/PanelItem/TextGold"));
		TapIsland(2);   // the cannon is too low: the quick unlock is offered
		Assert.True(Engine.Find("UIPlaza/PanelQuickUnlock").activeInHierarchy);
		Engine.Click("UIPlaza/PanelQuickUnlock/PanelContent/ButtonSure");
		Assert.True(GameRun.Until(() => DataStorage.FishParamResult.nBulletValue == 30, 200), "unlocked");
		Assert.Equal("80", Text("UIPlaza/PanelMain/PanelPersonInfo/PanelDiamond/TextNum"));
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
		Assert.True(GameRun.Until(() => Application.loadedLevel == 2 || Application.loadedLevel == 4, 600), "room entered");
		Assert.Equal(1, DataStorage.RoomInIslandID);
	}

	static void Gold(string sGold, string sWhat)
	{
		Assert.True(GameRun.Until(() => Text("UIPlaza/PanelMain/PanelPersonInfo/PanelGold/TextNum") == sGold, 200), sWhat);
	}

	[Fact]
	public void SignInAndLoginRewards()
	{
		ToHall("hall4");
		const string sQianDao = "UIPlaza/PaneAllQianDaoReward/PanelContent/";
		Assert.True(GameRun.Until(() => Shown(sQianDao + "ButtonGet"), 200), "sign-in");
		Engine.Click(sQianDao + "ButtonGet");   // day 3 of the consecutive sign-in, the 3rd day in all
		Gold("1003000", "day 3 reward");
		Assert.True(Shown("UIPublicMain/CanvasPublic/PanelGetItem/PanelContent/PanelRewardList/Item(Clone)"), "reward shown");
		Assert.True(Shown(sQianDao + "ImageGot"));
		Engine.Click(sQianDao + "PanelLeiJiRewardList/Item(Clone)/ButtonBaoXiang");  // the 3-day chest is now open
		Gold("1006000", "3-day chest");
		Engine.Click(sQianDao + "ButtonExit");
		Assert.True(GameRun.Until(() => Shown("UIPlaza/PanelYueKaLogonReward"), 200), "month card");
		Engine.Click("UIPlaza/PanelYueKaLogonReward/PanelContent/ButtonGet");
		Gold("1011000", "month-card reward");
		Assert.True(GameRun.Until(() => Shown("UIPlaza/PanelQiRiLiBao2"), 200), "seven-day gift");
		Engine.Click("UIPlaza/PanelQiRiLiBao2/PanelContent/ScrollView/Viewport/Content/Item(Clone)/ButtonGet");   // day 1
		Gold("1013000", "seven-day gift of day 1");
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
		Gold("1008888", "first-logon reward");
		Transform rows = Engine.Find("UIPublicMain/CanvasPublic/PanelGetItem/PanelContent/PanelRewardList").transform;
		Assert.True(GameRun.Until(() => string.Join(",", System.Array.ConvertAll(rows.GetComponentsInChildren<ChildList>(), c => c.GetComponentsInChildren<Image>().Length)) == "4,1", 300), "got: 8888 gold, 8 diamonds");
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
		Engine.Click("UIPlaza/PanelMain/PanelFuncBtns1/Vip_0/Button");
		const string sVip = "UIPlaza/PanelVip2/PanelContent/";
		Assert.Equal("VIP 2", Text(sVip + "TextVIP"));      // the player's level, 250 of the 400 to the next
		Assert.Equal("250/400", Text(sVip + "PanelVipPay/TextProgress"));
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
	}

	[Fact]
	public void ProfileNoticesSettingsAndActivities()
	{
		ToHall("hall7");
		Engine.Click("UIPlaza/PanelMain/PanelPersonInfo/PanelInfo/ButtonHead");
		const string sInfo = "UIPlaza/PanelPersonalInfo/PanelPersonalInfo/PanelContent/";
		Assert.Equal("hall7", Text(sInfo + "PanelPerson/TextNickName"));
		Assert.Equal("1000000", Text(sInfo + "PanelGold/TextGoldCount"));
		Assert.True(GameRun.Until(() => Text(sInfo + "PanelYueKaGuiZu/PanelHaveYueKa/TextLeftDayNum") == "29", 30), "month card's days left");
		Assert.True(Shown(sInfo + "PanelVIP/PanelHaveVIP"));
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
