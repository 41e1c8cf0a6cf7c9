// Stand-in for UnityEngine.SceneManagement: a load destroys what DontDestroyOnLoad did not keep and raises sceneLoaded; the host makes the scene's objects.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        private static Scene active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            StandIn.Engine.LoadScene(sceneName);
        }

        internal static void Loaded(string sceneName)
        {
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = new Scene { name = null };
            sceneLoaded = null;
        }
    }
}
