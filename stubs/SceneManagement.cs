// Stand-in for UnityEngine.SceneManagement: scenes are the host's build list; a load takes
// effect at the end of the frame.

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => LoadScene(Host.Scenes.FindIndex(s => s.name == sceneName));

        /// <summary>
        /// Every object not kept by DontDestroyOnLoad goes at the end of the frame, and the scene
        /// is built anew.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Host.Scenes.Count)
            {
                Debug.Log("Scene " + sceneBuildIndex + " couldn't be loaded because it is not in the build list");
                return;
            }
            Host.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene() => new Scene { name = Host.Scenes[Host.activeScene].name, buildIndex = Host.activeScene };

        public static Scene GetSceneAt(int index) => GetActiveScene();
    }
}
