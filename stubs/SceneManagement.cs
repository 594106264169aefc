// Stand-in for UnityEngine.SceneManagement: loads a registered scene at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }
        /// <summary>
        /// An unregistered name gives index -1, so nothing loads and nothing is logged, unlike
        /// Unity, which logs an error.
        /// </summary>
        public static void LoadScene(string sceneName) { Engine.RequestLoad(Engine.SceneIndex(sceneName)); }

        public static void LoadSceneAsync(string sceneName)
        {
            Debug.Log("[scene] loading " + sceneName);
            LoadScene(sceneName);
        }

        public static Scene GetActiveScene() { return new Scene { name = Application.loadedLevelName }; }
    }
}
