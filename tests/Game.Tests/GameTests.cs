using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	const string c_sSeat = "GameLogic/players/Player0/";	// chair 0, the seat the stand-in room gives, at the bottom in the reversed view

	/// <summary>From the start: hall logon with an account of its own (its own gold), then a room of the list entered
	/// as the hall enters it (island 3), through the loading scene until the game scene runs.</summary>
	public static void EnterRoom(string sAccount)
	{
		GameRun.Servers.Room.DropAll();	// the last run's room link ends with its process
		GameRun.Start();
		Assert.True(GameRun.Until(() => Application.loadedLevel == 1 && UILogin.instance != null, 300));
		Engine.Frames(10);
		LoginConnectCtr.instance.UserLogin(DataStorage.EmLogonType.Y91, sAccount, "pwd");
		Assert.True(GameRun.Until(() => Application.loadedLevel == 3, 600));
		Assert.True(GlobalUnits.Instance().GetSeverListManager().GetGameServer().Count > 0);
		DataStorage.RoomInIslandID = 3;
		RoomConnectCtr.instance.Connect(GlobalUnits.Instance().GetSeverListManager().GetGameServer().Values[0].GetItemInfo());
		Assert.True(GameRun.Until(() => Application.loadedLevel == 4 && GameLogic.instance != null, 900));
	}

	static string Text(string path)
	{
		GameObject go = Engine.Find(path);
		return go == null ? null : go.GetComponent<Text>().text;
	}

	static PlayerCtr Seat()
	{
		Assert.True(GameRun.Until(() => GameLogic.s_dtyPlayers.ContainsKey(0), 300));
		return GameLogic.s_dtyPlayers[0];
	}

	[Fact]
	public void SittingAtATableShowsTheOwnSeatWithGoldAndDiamonds()
	{
		EnterRoom("g10sit");
		// the scene's seat record, then the hall's gold refresh that sets the seat's totals: the cannon, gold and diamonds
		Assert.True(GameRun.Until(() => Engine.Find(c_sSeat + "PanelHasPlayer/PanelWeponFather/UIWepon0/Cannon") != null, 300));
		Assert.True(Engine.Find(c_sSeat + "PanelHasPlayer/PanelWeponFather/UIWepon0/Cannon").activeInHierarchy);
		Assert.True(GameRun.Until(() => Text(c_sSeat + "PanelHasPlayer/PanelPlayerInfoSelf/TextGold") == "1000000", 300), "gold");
		Assert.Equal("100", Text(c_sSeat + "PanelHasPlayer/PanelPlayerInfoSelf/TextDiamond"));
		Assert.Equal("g10sit", Text(c_sSeat + "PanelHasPlayer/PanelPlayerInfoSelf/TextName"));
		Assert.Equal(KEYS.ChairID.Chair0, Seat().ChairId);
		Assert.Equal(0, GameLogic.s_iSelfChairID);
		Assert.False(Engine.Find("GameLogic/players/Player1/PanelHasPlayer").activeSelf);	// nobody else at the table
		// another user sits down at chair 1: its seat shows its name and gold; its head opens its card, whose add-friend
		// goes to the hall (301 back: the tip); then it leaves and its seat hides
		const string sOther = "GameLogic/players/Player1/PanelHasPlayer/PanelPlayerInfoOther/";
		GameRun.Servers.SeatOtherUser(9001, true);
		Assert.True(GameRun.Until(() => Engine.Find("GameLogic/players/Player1/PanelHasPlayer").activeSelf, 300), "other seated");
		Assert.Equal("玩家109001", Text(sOther + "TextName"));
		Assert.Equal("1000000", Text(sOther + "TextGold"));
		Engine.Frames(400);	// its card, shown on sitting, closes by itself
		Assert.False(Engine.Find(sOther + "PanelPersonInfoBox").activeSelf);
		Engine.Click(sOther + "ButtonHead");
		Assert.True(GameRun.Until(() => Engine.Find(sOther + "PanelPersonInfoBox").activeSelf, 100), "card");
		Assert.Equal("ID:109001", Text(sOther + "PanelPersonInfoBox/TextID"));
		Engine.Click(sOther + "PanelPersonInfoBox/ButtonAddFriend");
		Assert.True(GameRun.Until(() => Engine.Tree().Contains("添加好友发送成功"), 300), "friend asked");
		GameRun.Servers.SeatOtherUser(9001, false);
		Assert.True(GameRun.Until(() => !Engine.Find("GameLogic/players/Player1/PanelHasPlayer").activeSelf, 300), "other left");
		Assert.False(GameLogic.s_dtyPlayers.ContainsKey(1));
	}

	[Fact]
	public void FishAppearFromTheServerAndSwimAlongTheirPathToItsEnd()
	{
		EnterRoom("g10fish");
		Assert.True(GameRun.Until(() => GameLogic.s_dtyFishClones.Count > 0, 300));
		int nFish = 0;
		foreach (int id in GameLogic.s_dtyFishClones.Keys) nFish = id;
		Transform fish = GameLogic.s_dtyFishClones[nFish].transform;
		Engine.Frames(3);
		Vector3 from = fish.position;
		Engine.Frames(5);
		Assert.True(fish.position.x < from.x);	// the path runs right to left in the reversed view
		Assert.InRange(fish.position.y, 0f, 72f);
		Assert.True(GameRun.Until(() => !GameLogic.s_dtyFishClones.ContainsKey(nFish), 120));	// gone at the path's end
	}

	[Fact]
	public void AimingAndFiringShootsABulletAndTheFireReplyTakesItsCostUntilTheGoldIsSpent()
	{
		GameRun.Servers.SetUserGold(StandInServers.UserIDOf("g10fire"), 7);	// a user with little gold left, of VIP 1 (as a payment would set)
		GameRun.Servers.SetUserVip(StandInServers.UserIDOf("g10fire"), 1, 100, 0);
		EnterRoom("g10fire");
		PlayerCtr seat = Seat();
		Assert.True(GameRun.Until(() => seat.goldTotal == 7 && FishGameCfg.LockInfoDty.Count > 0, 300));
		Transform bullets = Engine.Find(c_sSeat + "bulletParent").transform;
		Engine.Mouse(new Vector3(640, 378, 0), true);
		Engine.Frame();
		Engine.Mouse(new Vector3(640, 378, 0), false);
		Assert.Equal(1, bullets.childCount);
		Assert.Equal(1, GameLogic.s_iCurBulletCount);
		Vector3 from = bullets.GetChild(0).position;
		Engine.Frames(2);
		Assert.NotEqual(from, bullets.GetChild(0).position);
		// the reply 109: gun value 1 × VIP plus rate 5 (the seat starts at VIP 1's plus level 1)
		Assert.True(GameRun.Until(() => seat.goldTotal != 7, 300));
		Assert.Equal(2, seat.goldTotal);
		Assert.Equal("2", Text(c_sSeat + "PanelHasPlayer/PanelPlayerInfoSelf/TextGold"));
		// auto fire (220, 108 back): the gold below the cost drops the VIP plus to level 0 (222, rate 1) and fires on,
		// until the gold is below the lowest gun value: then auto fire switches itself off
		Engine.Click(c_sSeat + "PanelHasPlayer/PanelPlayerInfoSelf/ButtonAutoFire");
		Assert.True(GameRun.Until(() => seat.m_bAutoFire, 100), "auto fire on");
		Assert.True(GameRun.Until(() => !seat.m_bAutoFire, 300), "auto fire off");
		Assert.Equal(0, seat.GetCannonLevel());
		Assert.Equal(0, seat.goldTotal);
		int nBullets = bullets.childCount;
		Engine.Mouse(new Vector3(640, 378, 0), true);
		Engine.Frames(30);
		Engine.Mouse(new Vector3(640, 378, 0), false);
		Assert.True(bullets.childCount <= nBullets, "no bullet without gold");
	}

	// A click at a screen point (world units × 10, as the crosshair reads it): one shot fired there
	// The screen point of a world point of the fish layer
	public static Vector3 ScreenOf(Vector3 v3World)
	{
		return new Vector3(v3World.x * 10f / (Constant.Exe_Width_RealRate * Constant.Exe_Width_RealRate), v3World.y * 10f / (Constant.Exe_Height_RealRate * Constant.Exe_Height_RealRate), 0f);
	}

	static void Shoot(Vector3 v3World)
	{
		Vector3 v3Screen = ScreenOf(v3World);
		Engine.Mouse(v3Screen, true);
		Engine.Frame();
		Engine.Mouse(v3Screen, false);
		Engine.Frame();
	}

	[Fact]
	public void ABulletAtAFishOnScreenCatchesThatFishAndIsPaidAndTheSeatsGoldFollowsTheServer()
	{
		EnterRoom("g10catch");
		PlayerCtr seat = Seat();
		// the cannon at chair 0's cannon point (the server's (960, 58), mirrored to the bottom in the reversed view)
		Assert.True(GameRun.Until(() => GameLogic.s_dtyFishClones.Count > 0 && Engine.Find(c_sSeat + "PanelHasPlayer/PanelWeponFather/UIWepon0") != null, 300));
		Assert.Equal(new Vector3(32f, 5.8f, 0f), Engine.Find(c_sSeat + "PanelHasPlayer/PanelWeponFather/UIWepon0").transform.position);
		// a shot where no fish swims (to the right along the bottom, below the fish's path) costs the shot (VIP 0: rate 1), catches nothing
		long lLast = seat.goldTotal;
		Shoot(new Vector3(120f, 8f, 0f));
		Assert.True(GameRun.Until(() => seat.goldTotal == lLast - 1, 100), "a miss costs the shot");
		Engine.Frames(30);
		Assert.Equal(lLast - 1, seat.goldTotal);
		// a shot at a fish as it comes on screen: that fish is caught and paid
		int nSeen = 0, nFish = 0;
		foreach (int id in GameLogic.s_dtyFishClones.Keys) nSeen = System.Math.Max(nSeen, id);
		Assert.True(GameRun.Until(() => { foreach (KeyValuePair<int, GameObject> p in GameLogic.s_dtyFishClones) if (p.Key > nSeen && Util.IsInScene(p.Value.transform.position)) nFish = p.Key; return nFish > 0; }, 300, true), "a new fish");
		lLast = seat.goldTotal;
		Shoot(GameLogic.s_dtyFishClones[nFish].transform.position);
		Assert.True(GameRun.Until(() => seat.goldTotal > lLast, 100), "paid");
		Assert.False(GameLogic.s_dtyFishClones.ContainsKey(nFish), "that fish caught");
		Assert.True(GameRun.Until(() => GlobalUnits.s_gUserData.lGameGold == seat.goldTotal, 300));
		Assert.Equal(seat.goldTotal.ToString(), Text(c_sSeat + "PanelHasPlayer/PanelPlayerInfoSelf/TextGold"));
	}

	// The room's own panels, entered without an exception logged: the shop from the get-gold button (its tab's rows), the
	// menu's fish catalogue (YuZhongConfig's headings and a row per fish kind), a completed mission's reward pop-up
	[Fact]
	public void TheShopTheFishCatalogueAndAMissionRewardShowInTheRoom()
	{
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetOut(log);
		try { EnterRoom("g10panels"); Seat(); Engine.Frames(30); }
		finally { System.Console.SetOut(console); }
		Assert.DoesNotContain("Exception", log.ToString());

		const string sShop = "UICtr/PanelShangCheng/PanelShangCheng/PanelContent/PanelScrollViewList/ScrollView_1/Viewport/Content/";
		Engine.Click("UICtr/PanelBtns/PanelGetGold/ButtonGetGold");
		Assert.True(GameRun.Until(() => Engine.Find(sShop + "Item(Clone)") != null, 300), "shop rows");
		Assert.Equal("6万", Text(sShop + "Item(Clone)/TextName"));
		Engine.Click("UICtr/PanelShangCheng/PanelShangCheng/PanelContent/ButtonExit");

		const string sList = "UICtr/PanelYuZhong/PanelContent/ScrollView/Viewport/Content/";
		Engine.Click("UICtr/PanelMenu/ButtonShow");
		Engine.Click("UICtr/PanelMenu/ImageButtom/PanelList/ButtonFishs");
		Assert.True(UIGamePanelYuZhong.instance.ShowState);
		Assert.Equal("普通鱼", Text(sList + "ItemTitle(Clone)/Text"));
		Assert.Equal("小黄鱼", Text(sList + "Item(Clone)/TextName"));
		Assert.Equal(8, Engine.Find(sList).transform.childCount);	// the two templates, two headings, fish kinds 1-4

		GameRun.Servers.Room.SendAll(GlobalFrame.MDM_GF_GAME, CMD_GameScene.SUB_S_SEND_MISSION, DataConvert.StructToBytes(new CMD_GameScene.CMD_S_Send_Mission { mission_bird_type_ = 1, mission_bird_count_ = 3, mission_time_ = 60, mission_reward_ = 500 }));
		Engine.Frames(10);
		GameRun.Servers.Room.SendAll(GlobalFrame.MDM_GF_GAME, CMD_GameScene.SUB_S_COMPULETE_MISSION, DataConvert.StructToBytes(new CMD_GameScene.CMD_S_Compulete_Mission { mission_reward_ = 500 }));
		Assert.True(GameRun.Until(() => UIGamePanelMissionComplete.instance.ShowState, 100), "mission reward shown");
	}

	[Fact]
	public void ADroppedRoomConnectionReconnectsAndTheTableComesBack()
	{
		EnterRoom("g10reconnect");
		PlayerCtr seat = Seat();
		Assert.True(GameRun.Until(() => GameLogic.s_dtyFishClones.Count > 0, 300));
		GameRun.Servers.Room.DropAll();
		// the next send (the time check, every 3 s) finds the link down
		Assert.True(GameRun.Until(() => MsgGameDeal.instance.ReConnectState, 300));
		Assert.Equal(0, GameLogic.s_dtyPlayers.Count);
		Assert.True(GameRun.Until(() => !MsgGameDeal.instance.ReConnectState && GameLogic.s_dtyPlayers.ContainsKey(0) && GameLogic.s_dtyFishClones.Count > 0, 600));
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(1, GameRun.Servers.Room.Connections);
		Assert.Equal("1000000", Text(c_sSeat + "PanelHasPlayer/PanelPlayerInfoSelf/TextGold"));
		// leaving: the menu's return opens the exit prompt (the raffle steps the server sent on entering), Escape closes
		// and reopens it, its exit button goes back to the hall
		Engine.Click("UICtr/PanelMenu/ButtonShow");
		Engine.Click("UICtr/PanelMenu/ImageButtom/PanelList/ButtonReturn");
		Assert.True(UIGamePanelTuichuTrue.instance.ShowState);
		Assert.Equal(2, DataStorage.GoldenRaffleStepList.Count);
		Engine.Key("Escape");
		Assert.True(GameRun.Until(() => !UIGamePanelTuichuTrue.instance.ShowState, 100));
		Engine.Key("Escape");
		Assert.True(UIGamePanelTuichuTrue.instance.ShowState);
		Engine.Click("UICtr/PanelTuichuTrue/PanelContent/PanelBtns/ButtonTuichu");
		Assert.True(GameRun.Until(() => Application.loadedLevel == 3 && UIPlaza.instance != null && GameRun.Servers.Room.Connections == 0, 600));
	}
}
