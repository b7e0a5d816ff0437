// The start: runs the engine stand-in from scene 0, then follows the commands on standard input
// (frames N, click PATH, type PATH TEXT, key NAME, tree [PATH], quit), or runs N frames when given N.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Start();
		int frames;
		if (args.Length > 0 && int.TryParse(args[0], out frames) && Console.IsInputRedirected == false)
		{
			Engine.Frames(frames);
		}
		else
		{
			Engine.Run(Console.In);
		}
		return 0;
	}

	/// <summary>The build flavour that points the game at this machine, then scene 0.</summary>
	public static void Start()
	{
		Constant.s_enAppVersionType = Constant.EnAppVersionType.LocalTest;
		Constant.s_nQudaoVersion = 0;	// no channel SDK on this machine: the 91Y and WeChat logins show
		Time.fixedDeltaTime = 0.065f;	// the project's fixed step: one fish path point, as FishMove and the room server count it
		Engine.Start(Scenes.Build, Scenes.Prefab);
	}
}
