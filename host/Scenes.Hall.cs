using UnityEngine;

public static partial class Scenes
{
	static void BuildHall()
	{
	}

	static GameObject PrefabHall(string path)
	{
		return null;
	}
}
