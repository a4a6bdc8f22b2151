// Stand-in for Unity's UnityEngine.SceneManagement: scenes by build index, loaded at the end of the
// frame from what the host registered. Not the real engine.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(int sceneBuildIndex)
        {
            World.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = World.activeScene };
        }

        internal static void Loaded(int index)
        {
            sceneLoaded?.Invoke(new Scene { buildIndex = index }, LoadSceneMode.Single);
        }

        internal static void Clear()
        {
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine.Rendering
{
    // Stand-in: the game only names this namespace in a using.
    internal static class Placeholder { }
}
