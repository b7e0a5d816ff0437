using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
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

	/// <summary>The start from scene 0, with the servers up and AssetsLoadCtr's tables and flags as a new
	/// process has them (the last run's OnApplicationQuit nulled some tables).</summary>
	public static void Start([CallerFilePath] string sThisFile = "")
	{
		StandInServers servers = Servers;
		if (Engine.ResourcesRoot == null || !Directory.Exists(Engine.ResourcesRoot))
			Engine.ResourcesRoot = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(sThisFile), "../../Resources"));
		Program.Start();
		foreach (FieldInfo f in typeof(AssetsLoadCtr).GetFields(BindingFlags.Public | BindingFlags.Static))
			if (f.FieldType == typeof(bool)) f.SetValue(null, false);
			else if (f.FieldType.IsGenericType) f.SetValue(null, Activator.CreateInstance(f.FieldType));
		UIPublicMain.s_bExist = false;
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
