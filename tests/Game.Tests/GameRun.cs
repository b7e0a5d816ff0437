using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;

/// <summary>Runs the start against the stand-in servers, started once in process on their loopback ports.</summary>
public static class GameRun
{
	static StandInServers s_Servers;

	/// <summary>A new install: the game's saved files start empty in every test run.</summary>
	[ModuleInitializer]
	internal static void NewInstall()
	{
		Engine.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	}

	public static StandInServers Servers
	{
		get
		{
			if (s_Servers == null)
			{
				s_Servers = StandInServers.Start(webPort: StandInServers.c_nWebPort);	// on the start's web port, so a program started beside joins them
				// The game's web calls go through the stand-in web server, as the start sends them.
				System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy("http://127.0.0.1:" + s_Servers.WebPort);
			}
			return s_Servers;
		}
	}

	/// <summary>The start from scene 0 with the servers up, as a new process: the last run quits (closing its
	/// sockets), then the game's own statics start over.</summary>
	public static void Start([CallerFilePath] string sThisFile = "")
	{
		StandInServers servers = Servers;
		if (Engine.ResourcesRoot == null || !Directory.Exists(Engine.ResourcesRoot))
			Engine.ResourcesRoot = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(sThisFile), "../../Resources"));
		Engine.Command("quit");
		foreach (Type t in typeof(DataGameDeal).Assembly.GetTypes())
		{
			if ((t.Namespace != null && t.Namespace != "RENLADOR") || t.ContainsGenericParameters || t.Name.Contains('<'))
				continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer != null)	// a reflection Invoke of a type initializer does nothing on .NET 10: call it
			{
				DynamicMethod cctor = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
				cctor.GetILGenerator().Emit(OpCodes.Call, t.TypeInitializer);
				cctor.GetILGenerator().Emit(OpCodes.Ret);
				cctor.Invoke(null, null);
			}
		}
		Program.Start();
	}

	/// <summary>Runs frames (letting the network threads work between them) until the condition holds; bRealTime paces
	/// them to the clock, as the start's typed frames, where the game's time must keep with the servers' (fish swimming).</summary>
	public static bool Until(Func<bool> condition, int maxFrames = 900, bool bRealTime = false)
	{
		// At least maxFrames frames, and (for replies on a loaded machine) at least maxFrames × 10 ms.
		System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
		for (int i = 0; i < maxFrames || watch.ElapsedMilliseconds < maxFrames * 10L; i++)
		{
			if (condition())
				return true;
			if (bRealTime)
				Engine.Command("frames 1");
			else
			{
				Engine.Frame();
				Thread.Sleep(2);
			}
		}
		return condition();
	}
}
