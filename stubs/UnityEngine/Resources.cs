// Stand-in for UnityEngine.Resources: assets read from Resources/<path>.json beside the program.
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Loads assets through StandIn.Assets; LoadAll loads each .json file directly in the folder,
    /// dropping nulls.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            return StandIn.Assets.Load(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            Object asset = StandIn.Assets.Load(path);
            return asset is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)) ? go.GetComponent<T>() : asset as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(StandIn.Assets.Folder, path);
            if (!Directory.Exists(folder))
            {
                return new T[0];
            }
            return Directory.GetFiles(folder, "*.json").Select(f => Load<T>(path + "/" + Path.GetFileNameWithoutExtension(f))).Where(a => a != null).ToArray();
        }
    }
}
