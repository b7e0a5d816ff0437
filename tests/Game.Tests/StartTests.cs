using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The start as a user drives it: one command beside running servers, the mouse, indexed paths.</summary>
public class StartTests
{
	const string Login = "UILogin/Panel91YLogin/PanelContent/";

	// A second program beside this one: logs in the account, then the commands; its output once it has ended (frames
	// run here meanwhile, so this program's links answer, each followed by onFrame)
	static string SecondProgram(string sAccount, string sCommands, System.Action onFrame = null)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Program).Assembly.Location + "\"") { RedirectStandardInput = true, RedirectStandardOutput = true };
		using (Process host = Process.Start(start))
		{
			System.Threading.Tasks.Task<string> output = host.StandardOutput.ReadToEndAsync();
			host.StandardInput.Write("frames 300\nclick UILogin/LoginBtns/Btn91YLogin\nframes 10\ntype " + Login + "PanelAccount/Account " + sAccount + "\ntype "
				+ Login + "PanelPassword/Password pwd\nclick " + Login + "PanelBtnList/ButtonSure\nframes 600\n" + sCommands + "quit\n");
			host.StandardInput.Close();
			for (int i = 0; i < 4000 && !host.HasExited; i++)	// typed frames (real time), for at most some 2 minutes
			{
				Engine.Command("frames 1");
				if (onFrame != null) onFrame();
			}
			bool bEnded = host.HasExited;
			if (!bEnded) host.Kill();
			Assert.True(bEnded, "ended");
			return output.Result;
		}
	}

	[Fact]
	public void ASecondProgramJoinsTheRunningServersAndReachesTheHall()
	{
		Assert.NotNull(GameRun.Servers);	// the servers of this process are the running ones
		string sOutput = SecondProgram("start1", "tree UIPlaza/PanelMain/PanelPersonInfo/PanelInfo\n");
		Assert.Contains("stand-in servers already running", sOutput);
		Assert.Contains("TextName \"start1\"", sOutput);
	}

	// this program at a table of the room, a second one quick-starts with another account: it sits at the same table on
	// the next chair, and each sees both seats with their names; the second one unlocks its next cannon level, and this
	// one sees that chair's bet follow (a reply that carries a chair goes to the table)
	[Fact]
	public void ASecondProgramQuickStartsAtTheSameTableAndBothSeeEachOther()
	{
		GameTests.EnterRoom("start4");
		Assert.True(GameRun.Until(() => GameLogic.s_dtyPlayers.ContainsKey(0), 300));
		const string sOther = "GameLogic/players/Player1/PanelHasPlayer";
		string sSeen = null;
		int nBet = -1;
		string sOutput = SecondProgram("start5", "click UIPlaza/m_btnQuickStart\nframes 600\ntree GameLogic/players\nclick UICtr/PanelUnlockParent/popupParent/HideParent/PanelPresent/ButtonUnlockAlready\nframes 60\n", () =>
		{
			if (!Engine.Find(sOther).activeSelf) return;
			sSeen = Engine.Find(sOther + "/PanelPlayerInfoOther/TextName").GetComponent<Text>().text;
			PlayerCtr other;
			if (GameLogic.s_dtyPlayers.TryGetValue(1, out other)) nBet = other.GetCannonType();
		});
		Assert.Contains("TextName \"start4\"", sOutput);
		Assert.Contains("TextName \"start5\"", sOutput);
		Assert.Equal("start5", sSeen);
		Assert.Equal(1, nBet);
		// the second program gone: its seat is left
		Assert.True(GameRun.Until(() => !Engine.Find(sOther).activeSelf, 300), "left");
	}

	[Fact]
	public void TheMouseCommandTapsIsland2AtItsScreenPoint()
	{
		HallTests.ToHall("start2");
		Engine.Command("mouse 546 360 down");	// island 2, as the README gives it
		Engine.Command("mouse 546 360 up");
		Engine.Frames(15);
		Assert.Equal("30倍炮以上", Engine.Find("UIPlaza/PanelRoomMsg/PanelItem/TextPao").GetComponent<Text>().text);
	}

	[Fact]
	public void AnIndexedPathClicksTheThirdRowOfAList()
	{
		const string Shop = "UIPlaza/PanelShangCheng/PanelShangCheng/PanelContent/", List = Shop + "PanelScrollViewList/ScrollView_2/Viewport/Content";
		HallTests.ToHall("start3");
		Engine.Command("click UIPlaza/PanelMain/PanelFuncBtns2/ShangCheng_1/Button");
		Engine.Command("click UIPlaza/PanelTeHuiLiBao/PanelContent/ButtonExit");
		Engine.Command("click " + Shop + "PanelBtnList/Button_2/ButtonItem");
		Assert.Contains("Item(Clone)[3]", Engine.Tree(List));
		Assert.Equal("", Engine.Command("click " + List + "/Item(Clone)[3]/ButtonBuy"));
		Transform content = Engine.Find(List).transform;
		string sThird = null;
		for (int i = 0, n = 0; i < content.childCount; i++)
			if (content.GetChild(i).gameObject.activeSelf && ++n == 3) sThird = content.GetChild(i).Find("TextName").GetComponent<Text>().text;
		Assert.Equal(sThird, Engine.Find("UIPlaza/PanelShangCheng/PanelSCPropBuy/PanelContent/TextName").GetComponent<Text>().text);
		Assert.NotEqual(sThird, Engine.Find(List + "/Item(Clone)").transform.Find("TextName").GetComponent<Text>().text);
	}
}
