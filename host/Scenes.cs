// The scene table of the start: which of the game's own components each scene and each prefab
// loaded by name holds (root objects and components only; the engine stand-in makes the rest blank).
// Each scene's part is in Scenes.<Scene>.cs.
using UnityEngine;

public static partial class Scenes
{
	public static void Build(int scene)
	{
		switch (scene)
		{
			case 0: // Lunch
				new GameObject("UILunch").AddComponent<UILunch>();
				break;
			case 1: BuildLogin(); break;
			case 2: BuildLoading(); break;
			case 3: BuildHall(); break;
			case 4: BuildGame(); break;
		}
	}

	public static GameObject Prefab(string path)
	{
		return PrefabLogin(path) ?? PrefabLoading(path) ?? PrefabHall(path) ?? PrefabHallShop(path) ?? PrefabGame(path) ?? PrefabGamePlay(path);
	}
}
