using UnityEngine;

public static partial class Scenes
{
	static void BuildGame()
	{
	}

	static GameObject PrefabGame(string path)
	{
		return null;
	}
}
