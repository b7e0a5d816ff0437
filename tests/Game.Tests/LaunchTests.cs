/*
 * Checks that the launch scene hands over to the login scene within thirty frames and leaves no
 * launch UI behind.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LaunchTests
{
	[Fact]
	public void LaunchSceneLoadsTheLoginScene()
	{
		Program.Start();
		Assert.Equal(0, Application.loadedLevel);
		Engine.Frames(30);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(GameObject.Find("UILunch"));
	}
}
