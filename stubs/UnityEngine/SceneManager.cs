// Stand-in for UnityEngine.SceneManagement's SceneManager (engine not available here).
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// At the end of the frame every scene object is destroyed and the host's scene builder runs.
		public static void LoadScene(string sceneName) {
			Engine.LoadScene(sceneName);
		}
	}
}
