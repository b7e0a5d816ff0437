using System;
using System.Collections.Generic;
using System.IO;
using SWS;
using UnityEngine;
using Xunit;

public class SdkTests
{
	[Fact]
	public void LocalCacheKeepsAnEncryptedEntryAcrossRuns()
	{
		string saved = Engine.PersistentDataPath;
		Engine.PersistentDataPath = Path.Combine(Path.GetTempPath(), "sdk-cache-" + Guid.NewGuid().ToString("N"));
		try
		{
			NetworkTests.Start();
			Assert.Equal("", LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.Accounts));
			LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.Accounts, "player1;player2");
			string file = File.ReadAllText(Path.Combine(Engine.PersistentDataPath, "Local_0"));
			Assert.Contains("key_0", file);
			Assert.DoesNotContain("player1", file);

			NetworkTests.Start();	// the next run reads it back from the file
			Assert.Equal("player1;player2", LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.Accounts));
		}
		finally
		{
			Engine.PersistentDataPath = saved;
		}
	}

	[Fact]
	public void PathExportWritesTheClientPathFile()
	{
		string saved = Environment.CurrentDirectory;
		string dir = Path.Combine(Path.GetTempPath(), "sdk-path-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.CurrentDirectory = dir;
		try
		{
			Engine.Start(null, null);	// the tool's own scene: a path, a fish on it, the exporter
			GameObject path = new GameObject("route7");
			path.AddComponent<PathManager>();
			Vector3[] points = { new Vector3(0, 72, 0), new Vector3(10, 62, 0), new Vector3(10, 52, 5) };
			for (int i = 0; i < points.Length; i++)
				new GameObject("wp" + i).transform.SetParent(path.transform);
			for (int i = 0; i < points.Length; i++)
				path.transform.GetChild(i).position = points[i];
			GameObject father = new GameObject("Fish");
			GameObject fish = new GameObject("fish");
			fish.transform.SetParent(father.transform);
			fish.AddComponent<splineMove>().pathContainer = path.GetComponent<PathManager>();
			fish.AddComponent<GetRouteByPoint>();
			OneScenePath tool = new GameObject("Tool").AddComponent<OneScenePath>();
			tool.m_trFishFather = father.transform;
			tool.m_bStart = true;
			string client = Path.Combine(dir, "Path/Client/4_route7.txt");
			Assert.True(GameRun.Until(() => File.Exists(client), 600));
			Assert.True(File.Exists(Path.Combine(dir, "Path/Server/path/scene/route7.dat")));

			List<PathPointItem> read = ReadTextAsset.ReadPath(File.ReadAllText(client));
			Assert.True(read.Count > points.Length);
			Assert.Equal(points[0], read[0].v3Point);
			Assert.Equal(points[2], read[read.Count - 1].v3Point);
		}
		finally
		{
			Environment.CurrentDirectory = saved;
		}
	}
}
