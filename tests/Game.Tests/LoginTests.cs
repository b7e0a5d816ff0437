using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTests
{
	/// <summary>
	/// Prefix shared by the account panel's fields and buttons; Input and Login91Y append the rest
	/// of the path.
	/// </summary>
	const string Panel91Y = "UILogin/Panel91YLogin/PanelContent/";

	// From scene 0 to the login screen, as a new process.
	static void OpenLogin()
	{
		// Restarting is what lets a test call this twice to check what the previous run saved; the
		// wait needs both scene index 1 and the account panel object.
		GameRun.Start();
		Assert.True(GameRun.Until(() => Application.loadedLevel == 1 && Engine.Find("UILogin/Panel91YLogin") != null, 300));
	}

	static GameObject Live(string path)
	{
		GameObject go = Engine.Find(path);
		// Returns null both for a missing object and for one that exists but is hidden in the
		// hierarchy, so Assert.Null covers either case.
		return go != null && go.activeInHierarchy ? go : null;
	}

	static string Text(string path)
	{
		// Unlike Live, this throws when the object is missing, so use it only on paths that exist.
		return Engine.Find(path).GetComponent<Text>().text;
	}

	static bool Toast(string msg)
	{
		// Polls the shared small-tip panel within a bound of 30 and returns false if the exact
		// message never appears.
		return GameRun.Until(() => Text("UIPublicMain/CanvasPublic/PanelSmallTip/PanelItem/TextTip") == msg, 30);
	}

	static void Login91Y(string account, string pwd)
	{
		// Fills both fields and submits in one go without waiting; each test checks the outcome
		// itself.
		Engine.Click("UILogin/LoginBtns/Btn91YLogin");
		Engine.Type(Panel91Y + "PanelAccount/Account", account);
		Engine.Type(Panel91Y + "PanelPassword/Password", pwd);
		Engine.Click(Panel91Y + "PanelBtnList/ButtonSure");
	}

	[Fact]
	public void LoginScreenOpensWithVersionButtonsMusicAndNews()
	{
		// A fresh number each run, so the version read back from the local cache below can only
		// match if this run's help data was written.
		GameRun.Servers.HelpVersion = (uint)System.Environment.TickCount;
		OpenLogin();
		Assert.Equal("v" + Application.version, Text("UILogin/m_teVersion"));
		Assert.NotNull(Live("UILogin/LoginBtns/Btn91YLogin"));
		Assert.NotNull(Live("UILogin/LoginBtns/BtnWXLogin"));
		// The channel button stays hidden while Constant.s_nQudaoVersion is 0, the value the
		// channel test restores.
		Assert.Null(Live("UILogin/LoginBtns/BtnQuDaoLogin"));
		Assert.True(GameRun.Until(() => AssetsLoadCtr.s_dtyGameAudios.Count > 0, 100));
		Assert.True(GameRun.Until(() => Live("UILogin/PanelUpdateNotice") != null));
		ClientVersionData news = LocalCacheCtr.instance.ReadClientVersion();
		Assert.Equal((int)GameRun.Servers.HelpVersion, news.LocalVersion);
		// The news text carries the version number, so it must come from this run's help data.
		Assert.Contains("版本 " + GameRun.Servers.HelpVersion, news.DataList[0].News);
	}

	[Fact]
	public void Login91YThroughUserCenterReachesTheHall()
	{
		OpenLogin();
		Login91Y("alice01", "secret");
		Assert.True(GameRun.Until(() => GlobalUnits.s_gUserData.dwUserID == StandInServers.UserIDOf("alice01")));
		Assert.Equal("alice01", GlobalUnits.s_gUserData.szAccounts);
		Assert.Equal(DataStorage.EmLogonType.GARSAZO, DataStorage.LogonType);
		bool loading = false;
		// The |= runs on every poll and latches true once level 2 is seen, so the wait succeeds
		// only if level 2 was seen at a poll before level 3.
		Assert.True(GameRun.Until(() => (loading |= Application.loadedLevel == 2) && Application.loadedLevel == 3, 3000));
		RENLADOR.ArrangeDictionary<ushort, ListServer> rooms = GlobalUnits.Instance().GetSeverListManager().GetGameServer();
		Assert.Equal(4, rooms.Count);	// the server list, its rooms at the stand-in room server
		Assert.Equal(GameRun.Servers.RoomPort, rooms.GetValue(0).GetItemInfo().wServerPort);
	}

	[Fact]
	public void Login91YWithEmptyPasswordShowsTipAndSendsNothing()
	{
		OpenLogin();
		Login91Y("bob01", " ");
		Assert.Equal("用户名或密码不能为空！", Text("UIPublicMain/CanvasPublic/PanelTip/PanelContent/Text"));
		// The condition is never true, so this only lets 50 units pass and its result is ignored;
		// it gives the empty submit time to show any effect before the checks.
		GameRun.Until(() => false, 50);
		Assert.Null(Live("UIPublicMain/CanvasPublic/PanelKeepOut"));
		Assert.DoesNotContain("bob01", LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.Accounts, ""));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SavedAccountIsPickedFromTheListForgottenAndLoggedIn()
	{
		OpenLogin();
		// Written while the first run is open; the second OpenLogin restarts the game so the login
		// screen loads this list.
		LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.Accounts,
			JsonMapper.ToJson(new List<SavedAccount> { new SavedAccount("first01", "pw1"), new SavedAccount("second01", "pw2") }));
		OpenLogin();
		Engine.Click("UILogin/LoginBtns/Btn91YLogin");
		// The account field comes prefilled with second01, the last entry of the saved list.
		Assert.Equal("second01", Input("PanelAccount/Account"));
		Engine.Click(Panel91Y + "ButtonList");
		string item = Panel91Y + "ScrollView/Viewport/Content/Item(Clone)/";
		Assert.Equal("first01", Text(item + "TextAccount"));
		Engine.Click(item + "ButtonItem");
		Assert.Equal("first01", Input("PanelAccount/Account"));
		Assert.Equal("pw1", Input("PanelPassword/Password"));
		// Choosing a row also closes the list.
		Assert.True(GameRun.Until(() => Live(Panel91Y + "ScrollView") == null, 30));
		Engine.Click(Panel91Y + "ButtonList");
		Engine.Click(item + "ButtonDel");
		// Deleting drops the entry from the saved list at once, yet the fields still hold first01
		// and pw1, so the submit below logs in with them.
		Assert.DoesNotContain("first01", LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.Accounts, ""));
		Engine.Click(Panel91Y + "PanelBtnList/ButtonSure");
		Assert.True(GameRun.Until(() => GlobalUnits.s_gUserData.dwUserID == StandInServers.UserIDOf("first01")));
		// A successful login writes the account back into the saved list.
		Assert.Contains("first01", LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.Accounts, ""));
	}

	static string Input(string path)
	{
		// Takes a path relative to Panel91Y, unlike Text, which needs the full path.
		return Engine.Find(Panel91Y + path).GetComponent<InputField>().text;
	}

	[Fact]
	public void WeChatAndChannelLoginComeBackWithoutALogin()
	{
		OpenLogin();
		Engine.Click("UILogin/LoginBtns/BtnWXLogin");
		Assert.Equal("系统检测到您未安装微信，暂时无法使用微信登录功能！", Text("UIPublicMain/CanvasPublic/PanelTip/PanelContent/Text"));
		Constant.s_nQudaoVersion = 1;	//a channel build, as the login scene is entered again
		try
		{
			// Reloading scene 1 makes the login screen read the flag again and rebuild its
			// buttons.
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(1);
			Assert.True(GameRun.Until(() => Live("UILogin/LoginBtns/BtnQuDaoLogin") != null, 30));
			Assert.Null(Live("UILogin/LoginBtns/Btn91YLogin"));
			Engine.Click("UILogin/LoginBtns/BtnQuDaoLogin");
			Assert.True(Toast("当前平台不支持渠道登录！"));
			Assert.True(GameRun.Until(() => Live("UIPublicMain/CanvasPublic/PanelKeepOut") == null, 30));
			// A user ID still at 0 shows no account was logged in.
			Assert.Equal(0u, GlobalUnits.s_gUserData.dwUserID);
		}
		finally { Constant.s_nQudaoVersion = 0; }
	}

	[Fact]
	public void ServerIPChosenOnTheLocalTestBuildIsKept()
	{
		OpenLogin();
		const string ip = "UILogin/PanelIPsetToggleGroup/";
		try
		{
			Assert.Equal("127.0.0.1", Constant.s_sIP);
			Engine.Type(ip + "m_inputField", "127.0.0.9");
			Engine.Click(ip + "m_toggleGroup/Toggle5");
			Assert.Equal("127.0.0.9", Constant.s_sIP);
			// The restart shows that both the IP and the ticked toggle come back from the saved
			// choice.
			OpenLogin();
			Assert.True(GameRun.Until(() => Constant.s_sIP == "127.0.0.9", 10));
			Assert.True(Engine.Find(ip + "m_toggleGroup/Toggle5").GetComponent<Toggle>().isOn);
		}
		finally { Engine.Click(ip + "m_toggleGroup/Toggle0"); }
		// Checked after the finally block, so a Toggle0 that fails to restore the default is
		// caught.
		Assert.Equal("127.0.0.1", Constant.s_sIP);
	}

	[Fact]
	public void TermsCustomerServiceAndExitPrompt()
	{
		GameRun.Servers.HelpVersion = (uint)System.Environment.TickCount + 1;	//news: the notice opens and holds off the exit prompt
		OpenLogin();
		Assert.True(GameRun.Until(() => Live("UILogin/PanelUpdateNotice") != null));
		// With the notice open, Escape must not raise the exit prompt.
		Engine.Key("Escape");
		Assert.Null(Live("UIPublicMain/CanvasPublic/PanelTipExit"));
		Engine.Click("UILogin/PanelUpdateNotice/PanelContent/ButtonExit");
		Assert.True(GameRun.Until(() => Live("UILogin/PanelUpdateNotice") == null, 30));
		// Unticks the terms box, so the login button below only shows a toast and its panel stays
		// closed.
		Engine.Click("UILogin/PanelService/ButtonCheck");
		Engine.Click("UILogin/LoginBtns/Btn91YLogin");
		Assert.True(Toast("请确认服务条款！"));
		Assert.Null(Live("UILogin/Panel91YLogin"));
		// Ticks it again; an active ImageCover marks the ticked state.
		Engine.Click("UILogin/PanelService/ButtonCheck");
		Assert.NotNull(Live("UILogin/PanelService/ButtonCheck/ImageCover"));

		Engine.Click("UILogin/btnKeFu");
		Assert.Equal("您正在联系客服，是否有问题需要反馈？", Text("UIPublicMain/CanvasPublic/PanelTip/PanelContent/Text"));
		Engine.Click("UIPublicMain/CanvasPublic/PanelTip/PanelContent/PanelBtns/ButtonSure");
		Assert.True(GameRun.Until(() => Live("UIPublicMain/CanvasPublic/PanelTip") == null, 30));

		// Escape opens the prompt, a second Escape closes it, a third opens it again, and its
		// confirm button sets Engine.Quit.
		Engine.Key("Escape");
		Assert.Equal("确定要退出游戏吗？", Text("UIPublicMain/CanvasPublic/PanelTipExit/PanelContent/Text"));
		Engine.Key("Escape");
		Assert.True(GameRun.Until(() => Live("UIPublicMain/CanvasPublic/PanelTipExit") == null, 30));
		Engine.Key("Escape");
		Engine.Click("UIPublicMain/CanvasPublic/PanelTipExit/PanelContent/ButtonSure");
		Assert.True(GameRun.Until(() => Engine.Quit, 30));
	}

	[Fact]
	public void SoundSettingsAreSavedToThePreferences()
	{
		OpenLogin();
		Engine.Click("UILogin/btnSet");
		const string set = "UIPublicMain/CanvasPublic/PanelGameSet/PanelContent/";
		Engine.Click(set + "ButtonBgmOn");
		Engine.Click(set + "ButtonEffectOn");
		Assert.True(AudioCtr.instance.bgmAudio.mute && AudioCtr.instance.effectAudio.mute);
		// The default 0 is the opposite of the expected value, so a missing key fails; the default
		// 1 below works the same way.
		Assert.Equal(1, LocalCacheCtr.instance.ReadIntFromPrefs(LocalCacheCtr.EmPrefsKey.IsMusicMute, 0));
		// After the restart the saved mute is applied to the music.
		OpenLogin();
		Assert.True(AudioCtr.instance.bgmAudio.mute);
		Engine.Click("UILogin/btnSet");
		Engine.Click(set + "ButtonBgmOff");
		Engine.Click(set + "ButtonEffectOff");
		Assert.False(AudioCtr.instance.bgmAudio.mute || AudioCtr.instance.effectAudio.mute);
		Assert.Equal(0, LocalCacheCtr.instance.ReadIntFromPrefs(LocalCacheCtr.EmPrefsKey.IsEffectMute, 1));
	}

	const string Public = "UIPublicMain/CanvasPublic/";

	[Fact]
	public void HallRollsTheServersSystemMessage()
	{
		HallTests.ToHall("roll01");
		// Builds a system message for a game ID, with the text fitted to a fixed 1024-byte field.
		Func<uint, string, byte[]> msg = (game, text) => DataConvert.StructToBytes(new CMD_Plaza.CMD_CS_AllServerMessage
			{ dwGameID = game, cbPop = 1, szSystemMessage = DataConvert.GetFixLengByteGroup(DataConvert.StringToByte(text), 1024) });
		const ushort sub = (ushort)GlobalDef.enMainCmdSystemRet.SUB_GP_SYSTEM_MESSAGE;
		GameRun.Servers.Hall.SendAll(GlobalDef.MDM_GP_SYSTEM, sub, msg(1, "别的游戏"));
		GameRun.Servers.Hall.SendAll(GlobalDef.MDM_GP_SYSTEM, sub, msg(688, "【玩家】渔场大奖"));	//another fishing game's
		GameRun.Servers.Hall.SendAll(GlobalDef.MDM_GP_SYSTEM, sub, msg(688, "欢迎来到快乐捕鱼大师"));
		const string item = Public + "PanelRollMessage/ImageTextArea/ItemText(Clone)";
		// Each message goes to every hall connection; this waits up to 300 for the first rolling
		// text item.
		Assert.True(GameRun.Until(() => Live(item) != null, 300));
		Assert.Equal("欢迎来到快乐渔夫", Text(item));	//the first kept: the other two were dropped
		Assert.True(GameRun.Until(() => Live(Public + "PanelRollMessage") == null, 600));	//rolled out of the area, then hidden
	}
}
