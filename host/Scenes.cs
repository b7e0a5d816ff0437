// The scene table of the start: which of the game's own components each scene and each prefab
// loaded by name holds (root objects and components only; the engine stand-in makes the rest blank).
using UnityEngine;

public static class Scenes
{
	public static void Build(int scene)
	{
		switch (scene)
		{
			case 0: // Lunch
				new GameObject("UILunch").AddComponent<UILunch>();
				break;
			case 1: // Login
				break;
			case 2: // Loading
				break;
			case 3: // Hall
				break;
			case 4: // Game
				break;
		}
	}

	public static GameObject Prefab(string path)
	{
		return null;
	}
}
