/*
 * Checks the loading scene (level 2) in both its uses. After login it loads data and hands over to
 * the hall (level 3); on room entry it shows a game tip and hands over to the game (level 4). The
 * tests check the static tables AssetsLoadCtr fills. With no version file, loading still reaches
 * the hall but fills no paths.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoadingTests
{
	// A fresh start up to the login scene.
	static void ToLogin()
	{
		GameRun.Start();
		Assert.True(GameRun.Until(() => Application.loadedLevel == 1 && UILogin.instance != null, 300));
		Engine.Frames(10);
	}

	// After login: the loading scene with the hall as its target, as MsgHallDeal starts it.
	static void LoadHall()
	{
		// This starts UILogin's own coroutine rather than a logon.
		UILogin.instance.StartCoroutine(UILogin.instance.LoadScene(2));
		Assert.True(GameRun.Until(() => Application.loadedLevel == 2, 60));
	}

	[Fact]
	public void LoadingAfterLoginLoadsTheDataAndOpensTheHall()
	{
		ToLogin();
		LoadHall();
		Engine.Frame();
		Assert.True(Engine.Find("UILoad/PanelPlazaLoad").activeSelf);
		Text progress = Engine.Find("UILoad/PanelPlazaLoad/PanelLoadingText/TextProgress").GetComponent<Text>();
		Assert.True(GameRun.Until(() => Application.loadedLevel == 3, 600));
		// The progress text, read once the hall has loaded, ends at "100".
		Assert.Equal("100", progress.text);
		Assert.Equal(100, AssetsLoadCtr.s_dtyBulletPrice["2"]);
		Assert.Equal(2, AssetsLoadCtr.s_liLoadTipText.Count);
		Assert.Equal(3, AssetsLoadCtr.s_dtyPaths.Count);
	}

	[Fact]
	public void EnteringARoomLoadsTheGameScene()
	{
		HallTests.ToHall("loadroom1");
		Engine.Click("UIPlaza/m_btnQuickStart");	// room logon, then the loading scene with the game as its target
		Assert.True(GameRun.Until(() => Application.loadedLevel == 2, 600));
		Engine.Frame();
		Assert.True(Engine.Find("UILoad/PanelGameLoad").activeSelf);
		// The tip shown must be one of the loaded tip texts.
		Assert.Contains(Engine.Find("UILoad/PanelGameLoad/TextTip").GetComponent<Text>().text, AssetsLoadCtr.s_liLoadTipText);
		Assert.True(GameRun.Until(() => Application.loadedLevel == 4, 600));
		Assert.Equal(6, AssetsLoadCtr.s_dtyPaths["1_1"].Count);
		// 3 + 2 * 9 = 21 entries are expected under the key "9_1".
		Assert.Equal(3 + 2 * 9, AssetsLoadCtr.s_dtyPaths["9_1"].Count);
		Assert.Equal(5, AssetsLoadCtr.s_dtyFishPrice["BirdPrice2"]);
		Assert.Equal(3, AssetsLoadCtr.s_dtyShape[1].liShapePoint.Count);
	}

	[Fact]
	public void WithoutTheVersionFileLoadingGoesOnWithoutBundles()
	{
		// Only the TextAsset folder is copied into a temporary root, so everything else under the
		// resources root, the version file among it, is absent.
		string root = Engine.ResourcesRoot, tmp = Path.Combine(Path.GetTempPath(), "loading-no-version");
		Directory.CreateDirectory(Path.Combine(tmp, "TextAsset"));
		foreach (string f in Directory.GetFiles(Path.Combine(root, "TextAsset")))
			File.Copy(f, Path.Combine(tmp, "TextAsset", Path.GetFileName(f)), true);
		// The finally block restores the root, so later tests load from the real one.
		Engine.ResourcesRoot = tmp;
		try
		{
			ToLogin();
			LoadHall();
			Assert.True(GameRun.Until(() => Application.loadedLevel == 3, 600));
			// No bundle paths are filled, while the bullet prices from the text assets are still
			// read.
			Assert.Empty(AssetsLoadCtr.s_dtyPaths);
			Assert.Equal(100, AssetsLoadCtr.s_dtyBulletPrice["2"]);
		}
		finally { Engine.ResourcesRoot = root; }
	}
}
