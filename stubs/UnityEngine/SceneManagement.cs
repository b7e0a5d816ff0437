// Stand-in for UnityEngine.SceneManagement: a scene is asked for by build index and switched at the end of the frame
// (held at progress 0.9 while allowSceneActivation is false); the start's scene table builds it.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			AsyncOperation op = new AsyncOperation { m_Scene = sceneBuildIndex };
			Core.Loads.Add(op);
			return op;
		}
	}
}
