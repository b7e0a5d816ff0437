// The start: runs the engine stand-in from scene 0 with the stand-in servers, then follows the commands on standard
// input (frames N, click PATH, type PATH TEXT, key NAME, mouse X Y down|up, button LABEL, tree [PATH], quit), or runs N
// frames when given N. Given PathCreator or OneScenePath it runs the path tools' scene instead.
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length == 0 || !StartTool(args[0]))
		{
			UseServers();
			Start();
		}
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

	/// <summary>The stand-in servers on 127.0.0.1: started in this process when their ports are free, else the running ones
	/// (of another program or the console start), so a second program joins the same servers. Web calls go to their endpoint.</summary>
	static void UseServers()
	{
		try { StandInServers.Start(webPort: StandInServers.c_nWebPort); }
		catch (SocketException) { Console.WriteLine("stand-in servers already running on 127.0.0.1: using them"); }
		System.Net.Http.HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + StandInServers.c_nWebPort);
	}

	/// <summary>The build flavour that points the game at this machine, then scene 0.</summary>
	public static void Start()
	{
		Constant.s_enAppVersionType = Constant.EnAppVersionType.LocalTest;
		Constant.s_nQudaoVersion = 0;	// no channel SDK on this machine: the 91Y and WeChat logins show
		Time.fixedDeltaTime = 0.065f;	// the project's fixed step: one fish path point, as FishMove and the room server count it
		Engine.Start(Scenes.Build, Scenes.Prefab);
	}

	/// <summary>The path tools' scene when sTool names one of them; OneScenePath starts with its m_bStart ticked.</summary>
	public static bool StartTool(string sTool)
	{
		if (sTool != "PathCreator" && sTool != "OneScenePath")
			return false;
		Engine.Start(scene => Scenes.BuildPathTool(sTool == "OneScenePath"), null);
		return true;
	}
}
