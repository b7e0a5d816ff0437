using System;
using System.IO;
using UnityEngine;
using Xunit;

public class NetworkTests
{
	internal static void Start()
	{
		GameRun.Start();
		Assert.True(GameRun.Until(() => Application.loadedLevel == 1 && Engine.Find("UILogin/Panel91YLogin") != null));	// input open
	}

	static void LogInToHall(string sAccount)
	{
		Start();
		LoginConnectCtr.instance.UserLogin(DataStorage.EmLogonType.Y91, sAccount, "secret");
		Assert.True(GameRun.Until(() => GameScene.s_iCurSceneID == (int)GameSceneStateType.Plaza && !DataGameDeal.s_bPause, 3000));
		Engine.Frames(10);	// the hall's own first requests go out
	}

	// A refused link and a refused logon both end on the login screen with the reason shown.
	[Fact]
	public void FailedLoginsShowTheReason()
	{
		string saved = Engine.PersistentDataPath;
		// A fresh, empty data folder for the failing logins; the finally block puts the previous
		// path back.
		Engine.PersistentDataPath = Path.Combine(Path.GetTempPath(), "net-fail-" + Guid.NewGuid().ToString("N"));
		try
		{
			Start();
			// An empty account is refused with a tip, which is closed with its confirm button
			// before the next attempt.
			LoginConnectCtr.instance.UserLogin(DataStorage.EmLogonType.Y91, "", "secret");
			Assert.True(GameRun.Until(() => TipText() == "帐号不能为空！"));
			Engine.Click("UIPublicMain/CanvasPublic/PanelTip/PanelContent/PanelBtns/ButtonSure");
			Engine.Click("UILogin/PanelIPsetToggleGroup/m_toggleGroup/Toggle2");	// 127.0.0.2: no server there
			LoginConnectCtr.instance.UserLogin(DataStorage.EmLogonType.Y91, "tester4", "secret");
			Assert.True(GameRun.Until(() => TipText() == "连接服务器失败，请检查网络或者稍后再试！"));
			// Both failures leave the client in the login scene, index 1.
			Assert.Equal(1, Application.loadedLevel);
		}
		finally
		{
			Engine.PersistentDataPath = saved;
		}
	}

	static string TipText()
	{
		GameObject tip = Engine.Find("UIPublicMain/CanvasPublic/PanelTip/PanelContent/Text");
		// Null for a missing or hidden tip, so the waits above keep polling until the text shows.
		return tip != null && tip.activeInHierarchy ? tip.GetComponent<UnityEngine.UI.Text>().text : null;
	}

	[Fact]
	public void DroppedHallLinkLogsInAgain()
	{
		LogInToHall("tester2");
		TCPSocket before = GlobalUnits.userLogin;
		// With MinValue here, only a fresh logon can make it later than today, as the wait below
		// requires.
		DataStorage.DateTimeShareNextDay = DateTime.MinValue;
		GameRun.Servers.Hall.DropAll();
		bool reported = false;
		// The |= runs on each poll, so reported latches true once the reconnect state is seen; the
		// wait also needs a new, connected socket.
		Assert.True(GameRun.Until(() => (reported |= MsgHallDeal.ReconnectState) && GlobalUnits.userLogin != before
			&& GlobalUnits.userLogin.IsConnected() && DataStorage.DateTimeShareNextDay > DateTime.Today));
		Assert.True(MsgHallDeal.instance.CanSend);
		// After reconnecting, the state is cleared and the client stays in scene 3 instead of
		// returning to login.
		Assert.False(MsgHallDeal.ReconnectState);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void HallLinkDroppedInARoomLogsInAgain()
	{
		GameTests.EnterRoom("tester5");
		TCPSocket before = GlobalUnits.userLogin;
		GameRun.Servers.Hall.DropAll();
		Assert.True(GameRun.Until(() => GlobalUnits.userLogin != before && GlobalUnits.userLogin.IsConnected() && !MsgHallDeal.ReconnectState));
		Assert.True(MsgHallDeal.instance.CanSend);
		// Still in level 4, where EnterRoom left the client.
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void HallFloodPastTheCapClosesTheLink()
	{
		LogInToHall("tester3");
		CMD_Plaza.CMD_CS_ServerOnLineCount count = new CMD_Plaza.CMD_CS_ServerOnLineCount();
		count.wKindID = CMD_Plaza.GAME_KIND_ID;
		byte[] data = DataConvert.StructToBytes(count);
		// 1100 online-count updates to every hall connection; the client must then drop to level
		// 1, the server must hold no connections, and GlobalUnits.userLogin must be cleared.
		for (int i = 0; i < 1100; i++)
			GameRun.Servers.Hall.SendAll((ushort)GlobalFrame.enMainCmdLogon.MDM_GP_SERVER_LIST, (ushort)GlobalDef.enMainCmdListRet.SUB_GP_LIST_UPDATE_ONLINE, data);
		Assert.True(GameRun.Until(() => Application.loadedLevel == 1 && GameRun.Servers.Hall.Connections == 0));
		Assert.Null(GlobalUnits.userLogin);
	}
}
