using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HallTests
{
	// Logs an account in and runs until the hall (scene 3) is up with its islands.
	static void ToHall(string sAccount)
	{
		GameRun.Start();
		// As a new process: the island pool is made once a process, a test that entered a room left the dispatcher paused,
		// and an empty web pay-list answer left PayList null (which the next login clears).
		DataGameDeal.s_bPause = false;
		DataStorage.PayList = new System.Collections.Generic.List<WebPayListItem>();
		typeof(TempPool3DIsland).GetField("s_bInited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Assert.True(GameRun.Until(() => Application.loadedLevel == 1 && LoginConnectCtr.instance != null, 300), "login scene");
		LoginConnectCtr.instance.UserLogin(DataStorage.EmLogonType.Y91, sAccount, "pwd");
		Assert.True(GameRun.Until(() => Application.loadedLevel == 3 && UIPlaza.instance != null, 1500), "hall scene");
		Assert.True(GameRun.Until(() => Text("UIPlaza/PanelMain/PanelPersonInfo/PanelDiamond/TextNum") != "0", 300), "diamonds");
		Engine.Frames(30);
	}

	static string Text(string path)
	{
		GameObject go = Engine.Find(path);
		return go == null ? null : go.GetComponent<Text>().text;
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
}
