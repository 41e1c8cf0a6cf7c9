// Stand-in for UnityEngine.SceneManagement: a load destroys what DontDestroyOnLoad did not keep, makes the scene's objects
// through the builder the host registered for its name, then raises sceneLoaded.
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

        internal static void Loaded(string sceneName, System.Action build)
        {
            active = new Scene { name = sceneName };
            build?.Invoke();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = new Scene { name = null };
            sceneLoaded = null;
        }
    }
}
