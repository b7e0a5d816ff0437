using System;
using System.Threading;
using UnityEngine;

/// <summary>Runs the start against the stand-in servers, started once in process on their loopback ports.</summary>
public static class GameRun
{
	static StandInServers s_Servers;

	public static StandInServers Servers
	{
		get
		{
			if (s_Servers == null)
			{
				s_Servers = StandInServers.Start();
				// The game's web calls go through the stand-in web server, as with http_proxy on the start.
				System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy("http://127.0.0.1:" + s_Servers.WebPort);
			}
			return s_Servers;
		}
	}

	/// <summary>The start from scene 0, with the servers up.</summary>
	public static void Start()
	{
		StandInServers servers = Servers;
		Program.Start();
	}

	/// <summary>Runs frames (letting the network threads work between them) until the condition holds.</summary>
	public static bool Until(Func<bool> condition, int maxFrames = 900)
	{
		for (int i = 0; i < maxFrames; i++)
		{
			if (condition())
				return true;
			Engine.Frame();
			Thread.Sleep(2);
		}
		return condition();
	}
}
