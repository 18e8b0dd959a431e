// Stand-in for Unity's SceneManager: LoadScene switches at the end of the current frame and
// LoadSceneAsync a frame later, to the scene that the host's builder makes.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.Load(sceneName, 0);

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Engine.Load(sceneName, 1);
			return new AsyncOperation();
		}
	}
}
