// Stand-in for UnityEngine.SceneManagement: a scene is asked for by build index and switched at the end of the frame
// (held at progress 0.9 while allowSceneActivation is false); the start's scene table builds it, then sceneLoaded is raised.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public struct Scene { public int buildIndex { get; internal set; } }

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		internal static void RaiseLoaded(int sceneBuildIndex)
		{
			if (sceneLoaded != null) sceneLoaded(new Scene { buildIndex = sceneBuildIndex }, LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			AsyncOperation op = new AsyncOperation { m_Scene = sceneBuildIndex };
			Core.Loads.Add(op);
			return op;
		}
	}
}
