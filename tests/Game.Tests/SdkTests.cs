/*
 * Checks two pieces beside the game: the local cache's stored file and the path-export tools. Each
 * test points the game or the process at a fresh temporary folder and restores the previous one in
 * a finally block. The cache test restarts through NetworkTests.Start to read its entry back. The
 * export test runs two tools in turn, then checks every point of four output files per input path
 * against that path's segments with OnPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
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
			// A fresh folder, so nothing is saved yet.
			Assert.Equal("", LocalCacheCtr.instance.ReadPrefs(LocalCacheCtr.EmPrefsKey.Accounts));
			LocalCacheCtr.instance.SaveToPrefs(LocalCacheCtr.EmPrefsKey.Accounts, "player1;player2");
			// Local_0 holds the entry under the key name key_0, while the stored value does not
			// appear as plain text.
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
		Environment.CurrentDirectory = dir;	// the tools write under the current folder
		try
		{
			string[] inputs = Directory.GetFiles(Path.Combine(Application.dataPath, "assets/path_fish"));
			Program.StartTool("PathCreator");
			Assert.Equal("", Engine.Command("button 开始"));
			// The progress text must reach the count of input files before the second tool starts.
			Assert.True(GameRun.Until(() => Engine.Tree().Contains("当前完成总数：" + inputs.Length), 3000));
			Program.StartTool("OneScenePath");	// its routes start at once, m_bStart ticked
			Assert.True(GameRun.Until(() => Directory.Exists("Path/Client") && Directory.GetFiles("Path/Client", "4_*").Length == inputs.Length, 3000));

			foreach (string input in inputs)
			{
				string name = Path.GetFileNameWithoutExtension(input);
				List<PathPointItem> path = ReadTextAsset.ReadPath(File.ReadAllText(input));
				// Four outputs per input: client and server files from each tool.
				foreach (string written in new[] { "Path/Client/0_" + name + ".txt", "Path/Server/path/small/" + name + ".dat", "Path/Client/4_" + name + ".txt", "Path/Server/path/scene/" + name + ".dat" })
				{
					List<PathPointItem> read = ReadTextAsset.ReadPath(File.ReadAllText(written));
					// Each output is denser than its source path, and every point must lie on one
					// of the source's segments.
					Assert.True(read.Count > path.Count);
					foreach (PathPointItem point in read)
						Assert.True(OnPath(point.v3Point, path), written + ": " + point.v3Point + " is off the path");
				}
			}
		}
		finally
		{
			Environment.CurrentDirectory = saved;
		}
	}

	// Within the files' rounding (a tenth of a path unit) of a segment of the path.
	static bool OnPath(Vector3 point, List<PathPointItem> path)
	{
		for (int i = 1; i < path.Count; i++)
		{
			Vector3 a = path[i - 1].v3Point, ab = path[i].v3Point - a, ap = point - a;
			// Projects the point onto segment a-b, with t the clamped fraction along it: for
			// a=(0,0,0), b=(1,0,0) and point (0.5,0.01,0), t is 0.5 and the distance 0.01 passes,
			// while (2,0,0) clamps to t=1 and lies 1 away.
			float t = Mathf.Clamp01((ap.x * ab.x + ap.y * ab.y + ap.z * ab.z) / ab.sqrMagnitude);
			if (Vector3.Distance(point, a + ab * t) < 0.02f)
				return true;
		}
		// A path with fewer than two points has no segment, so no point is on it.
		return false;
	}
}
