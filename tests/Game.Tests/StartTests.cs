using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The start as a user drives it: one command beside running servers, the mouse, indexed paths.</summary>
public class StartTests
{
	const string Login = "UILogin/Panel91YLogin/PanelContent/";

	[Fact]
	public void ASecondProgramJoinsTheRunningServersAndReachesTheHall()
	{
		Assert.NotNull(GameRun.Servers);	// the servers of this process are the running ones
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Program).Assembly.Location + "\"") { RedirectStandardInput = true, RedirectStandardOutput = true };
		using (Process host = Process.Start(start))
		{
			System.Threading.Tasks.Task<string> output = host.StandardOutput.ReadToEndAsync();
			host.StandardInput.Write("frames 300\nclick UILogin/LoginBtns/Btn91YLogin\nframes 10\ntype " + Login + "PanelAccount/Account start1\ntype "
				+ Login + "PanelPassword/Password pwd\nclick " + Login + "PanelBtnList/ButtonSure\nframes 600\ntree UIPlaza/PanelMain/PanelPersonInfo/PanelInfo\nquit\n");
			host.StandardInput.Close();
			bool bEnded = host.WaitForExit(120000);
			if (!bEnded) host.Kill();
			Assert.True(bEnded, "ended");
			Assert.Contains("stand-in servers already running", output.Result);
			Assert.Contains("TextName \"start1\"", output.Result);
		}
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
