using UnityEngine;

public static partial class Scenes
{
	static void BuildLoading()
	{
	}

	static GameObject PrefabLoading(string path)
	{
		return null;
	}
}
