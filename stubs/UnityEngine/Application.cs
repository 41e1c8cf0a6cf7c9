// Stand-in for UnityEngine.Application, Screen and the platform enums.
namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// This is fixed, as are the values below and Screen's size, unlike Unity, which reads them
        /// from the device.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        public static string version
        {
            get { return "1.0"; }
        }

        public static string identifier
        {
            get { return "com.game.frontier"; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static int targetFrameRate { get; set; }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        /// <summary>
        /// Sends OnApplicationQuit to every behaviour, as the player does when it closes.
        /// </summary>
        public static void Quit()
        {
            // Unity then closes the player; here the program keeps running.
            StandIn.Engine.Broadcast("OnApplicationQuit");
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum SystemLanguage
    {
        English = 10,
        Vietnamese = 39
    }
}
