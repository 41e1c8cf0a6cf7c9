// Stand-in for UnityEngine.PlayerPrefs: kept in one JSON file, PLAYERPREFS_PATH or PlayerPrefs.json in the working folder.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// Each access rereads the JSON file when its path or write time has changed, so edits made to
    /// the file by another process show up here. Unity's own store is not reloaded that way.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values = new Dictionary<string, object>();
        private static string loadedPath;
        private static DateTime loadedTime;

        private static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.json"; }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                string path = Path.GetFullPath(FilePath);
                DateTime time = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
                if (path != loadedPath || time != loadedTime)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(path))
                    {
                        var stored = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(File.ReadAllText(path), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
                        foreach (var entry in stored)
                        {
                            foreach (var typed in entry.Value)
                            {
                                values[entry.Key] = typed.Key == "int" ? Convert.ToInt32(typed.Value) : typed.Key == "float" ? Convert.ToSingle(typed.Value) : (object)(string)typed.Value;
                            }
                        }
                    }
                    loadedPath = path;
                    loadedTime = time;
                }
                return values;
            }
        }

        private static void Set(string key, object value)
        {
            // Every Set rewrites the whole file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or a normal quit.
            Values[key] = value;
            Write();
        }

        private static void Write()
        {
            var stored = new Dictionary<string, Dictionary<string, object>>();
            foreach (var entry in values)
            {
                string type = entry.Value is int ? "int" : entry.Value is float ? "float" : "string";
                stored[entry.Key] = new Dictionary<string, object> { { type, entry.Value } };
            }
            File.WriteAllText(loadedPath, JsonConvert.SerializeObject(stored, Formatting.Indented));
            loadedTime = File.GetLastWriteTimeUtc(loadedPath);
        }

        private static T Get<T>(string key, T defaultValue)
        {
            return Values.TryGetValue(key, out object value) && value is T typed ? typed : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                Write();
            }
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }
    }
}
