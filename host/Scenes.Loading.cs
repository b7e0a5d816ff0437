using UnityEngine;

public static partial class Scenes
{
	static void BuildLoading()
	{
		new GameObject("UILoad").AddComponent<UILoad>();
	}

	static GameObject PrefabLoading(string path)
	{
		return null;
	}
}
