using UnityEngine;

public static partial class Scenes
{
	static GameObject PrefabHallShop(string path)
	{
		return null;
	}
}
