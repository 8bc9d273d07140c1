// Stand-in for the Unity engine (UnityEngine.SceneManagement): plain, called members only.

namespace UnityEngine.SceneManagement
{
    /// <summary>A scene: its name and build index.</summary>
    public struct Scene
    {
        /// <summary>A scene with that name and build index.</summary>
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        /// <summary>The scene's name.</summary>
        public string name { get; }

        /// <summary>The scene's index in the build.</summary>
        public int buildIndex { get; }
    }

    /// <summary>
    /// Loads scenes: the load happens when the current frame ends; every object not kept by
    /// DontDestroyOnLoad is destroyed, the host's builder for the scene runs, then OnLevelWasLoaded.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>The scene loaded last.</summary>
        public static Scene GetActiveScene()
        {
            return EngineLoop.activeScene;
        }

        /// <summary>Loads the scene with that build index at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            EngineLoop.RequestScene(sceneBuildIndex);
        }

        /// <summary>Loads the scene with that name at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            int index = EngineLoop.SceneIndex(sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            EngineLoop.RequestScene(index);
        }
    }
}
