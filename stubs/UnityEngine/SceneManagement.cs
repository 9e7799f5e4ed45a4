// Stand-in for the Unity engine's UnityEngine.SceneManagement, not the engine: scenes are known by
// build index only, and the host builds each one when it is loaded.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static Scene active;
        /// <summary>
        /// Tells the host which scene to build.
        /// </summary>
        public static event Action<Scene> sceneLoaded;
        public static Scene GetActiveScene() { return active; }
        /// <summary>
        /// Drops the objects of the current scene, then makes the new one active.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.loaded.Clear();
            active = new Scene { buildIndex = sceneBuildIndex };
            sceneLoaded?.Invoke(active);
        }
    }
}
