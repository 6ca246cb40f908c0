// Stands for the Unity engine (UnityEngine.dll): scene loading. The levels themselves are not built here:
// a load reports progress over a few frames, then on a later frame unloads the old scene's objects (those
// not kept by DontDestroyOnLoad) and sends OnLevelWasLoaded to every live behaviour.

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		private static AsyncOperation s_loading;
		private static int s_loadingIndex;
		private static LoadSceneMode s_loadingMode;

		// The build index of the scene that was loaded last; the start scene (0) is the one running first.
		internal static int s_loadedIndex;

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
		{
			s_loading = new AsyncOperation();
			s_loadingIndex = sceneBuildIndex;
			s_loadingMode = mode;
			return s_loading;
		}

		// Once a frame: progress rises to 0.9, then the scene counts as loaded.
		internal static void Tick()
		{
			AsyncOperation op = s_loading;
			if (op == null)
				return;
			if (op.progress < 0.9f)
			{
				op.progress = System.Math.Min(0.9f, op.progress + 0.3f);
				return;
			}
			s_loading = null;
			if (s_loadingMode == LoadSceneMode.Single)
				Engine.UnloadScene();
			op.progress = 1f;
			op.isDone = true;
			s_loadedIndex = s_loadingIndex;
			Engine.LevelLoaded(s_loadingIndex);
		}
	}
}

namespace UnityEngine.UI
{
	// The game names this namespace (using UnityEngine.UI;) but uses none of its types.
	public abstract class Graphic : MonoBehaviour { }
}
