// Stand-in for Unity's asset database: prefabs and ScriptableObjects read from Resources/<path>.json beside the
// program, with blank placeholders for the art that no asset holds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Assets
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        private static Dictionary<string, Type> types;

        /// <summary>
        /// The engine-typed fields an asset sets to null on purpose (a reference empty until run time): no placeholder.
        /// </summary>
        private static readonly HashSet<(object, string)> setNull = new HashSet<(object, string)>();

        internal static string Folder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        /// <summary>
        /// Unlike Unity's built asset data, assets come from Resources/&lt;path&gt;.json and are
        /// cached by path, so repeated loads give the same object; a missing file is not cached.
        /// </summary>
        internal static Object Load(string path)
        {
            if (!loaded.TryGetValue(path, out Object asset))
            {
                string file = Path.Combine(Folder, path + ".json");
                if (!File.Exists(file))
                {
                    return null;
                }
                JObject json = JObject.Parse(File.ReadAllText(file));
                asset = json["$type"] != null ? LoadScriptable(json) : LoadPrefab(json, path);
                asset.name = Path.GetFileName(path);
                loaded[path] = asset;
            }
            return asset;
        }

        internal static Type FindType(string name)
        {
            if (types == null)
            {
                types = new Dictionary<string, Type>();
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    foreach (Type t in a.GetTypes().Where(t => typeof(Object).IsAssignableFrom(t)))
                    {
                        types[t.FullName] = t;
                        types.TryAdd(t.Name, t);
                    }
                }
            }
            return types[name];
        }

        private static Object LoadScriptable(JObject json)
        {
            Object asset = (Object)Activator.CreateInstance(FindType((string)json["$type"]), true);
            Populate(asset, json, null);
            return asset;
        }

        private static GameObject LoadPrefab(JObject json, string path)
        {
            var nodes = new List<KeyValuePair<GameObject, JObject>>();
            GameObject root = Build(json, null, nodes);
            // Known before its fields are read, so prefabs that refer to each other load.
            loaded[path] = root;
            foreach (KeyValuePair<GameObject, JObject> node in nodes)
            {
                JArray components = (JArray)node.Value["components"] ?? new JArray();
                for (int i = 0; i < components.Count; i++)
                {
                    Populate(node.Key.components[i + 1], (JObject)components[i], root);
                }
            }
            foreach (KeyValuePair<GameObject, JObject> node in nodes)
            {
                foreach (Component c in node.Key.components.ToArray())
                {
                    FillPlaceholders(c);
                }
            }
            return root;
        }

        private static GameObject Build(JObject json, Transform parent, List<KeyValuePair<GameObject, JObject>> nodes)
        {
            GameObject go = new GameObject((string)json["name"] ?? "GameObject", true, (bool?)json["rect"] ?? false);
            go.SetActiveQuietly((bool?)json["active"] ?? true);
            go.tag = (string)json["tag"] ?? "Untagged";
            JToken layer = json["layer"];
            go.layer = layer == null ? 0 : layer.Type == JTokenType.String ? LayerMask.NameToLayer((string)layer) : (int)layer;
            if (parent != null)
            {
                go.transform.AttachQuietly(parent);
            }
            Transform t = go.transform;
            t.localPosition = json["position"]?.ToObject<Vector3>(JsonSerializer.Create(JsonUtility.Settings)) ?? Vector3.zero;
            t.localScale = json["scale"]?.ToObject<Vector3>(JsonSerializer.Create(JsonUtility.Settings)) ?? Vector3.one;
            nodes.Add(new KeyValuePair<GameObject, JObject>(go, json));
            foreach (JObject c in (JArray)json["components"] ?? new JArray())
            {
                Component component = (Component)Activator.CreateInstance(FindType((string)c["$type"]), true);
                component.gameObject = go;
                go.components.Add(component);
            }
            foreach (JObject child in (JArray)json["children"] ?? new JArray())
            {
                Build(child, go.transform, nodes);
            }
            return go;
        }

        private static void Populate(object target, JObject json, GameObject root)
        {
            var fields = target is Object && target.GetType().Assembly == typeof(Object).Assembly
                ? target.GetType().GetProperties().Where(p => p.CanWrite).Select(p => (MemberInfo)p).Concat(target.GetType().GetFields())
                : JsonUtility.SerializedFields(target.GetType()).Select(f => (MemberInfo)f);
            foreach (JProperty p in json.Properties().Where(p => p.Name != "$type"))
            {
                // A JSON key that matches no member throws here, while Unity drops serialized data
                // for fields that no longer exist.
                MemberInfo member = fields.First(m => m.Name == p.Name);
                if (p.Value.Type == JTokenType.Null)
                {
                    setNull.Add((target, p.Name));
                }
                if (member is FieldInfo f)
                {
                    f.SetValue(target, Convert(p.Value, f.FieldType, root));
                }
                else
                {
                    ((PropertyInfo)member).SetValue(target, Convert(p.Value, ((PropertyInfo)member).PropertyType, root));
                }
            }
        }

        private static object Convert(JToken token, Type type, GameObject root)
        {
            if (token.Type == JTokenType.Null)
            {
                return null;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                string reference = (string)token;
                Object target = reference.StartsWith("#") ? Find(root, reference.Substring(1)) : Load(reference.Substring(1));
                GameObject go = target as GameObject;
                return go == null || type == typeof(GameObject) ? target : go.GetComponent(type);
            }
            if (type.IsArray && token is JArray array)
            {
                Array result = Array.CreateInstance(type.GetElementType(), array.Count);
                for (int i = 0; i < array.Count; i++)
                {
                    result.SetValue(Convert(array[i], type.GetElementType(), root), i);
                }
                return result;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && token is JArray items)
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JToken item in items)
                {
                    list.Add(Convert(item, type.GetGenericArguments()[0], root));
                }
                return list;
            }
            if (token is JObject obj && !type.IsValueType && type != typeof(string))
            {
                object value = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                Populate(value, obj, root);
                return value;
            }
            return token.ToObject(type, JsonSerializer.Create(JsonUtility.Settings));
        }

        private static GameObject Find(GameObject root, string path)
        {
            Transform t = root.transform;
            foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                t = t.children.First(c => c.gameObject.name == part);
            }
            return t.gameObject;
        }

        /// <summary>
        /// Gives each engine-typed serialized field of a component that nothing set (a GameObject, a Transform, a
        /// UI part, a Sprite, an Animator ...) a blank placeholder, as missing art; the game's own types are left alone.
        /// </summary>
        public static void FillPlaceholders(Component component)
        {
            if (component.GetType().Assembly == typeof(Object).Assembly)
            {
                return;
            }
            Fill(component, component.gameObject);
        }

        private static void Fill(object target, GameObject owner)
        {
            foreach (FieldInfo f in JsonUtility.SerializedFields(target.GetType()))
            {
                object value = f.GetValue(target);
                Type type = f.FieldType;
                // Unity leaves an unassigned reference null, so using it throws; here it gets a
                // blank object instead, unless the JSON set that field to null explicitly.
                if (value == null && IsArt(type) && !setNull.Contains((target, f.Name)))
                {
                    f.SetValue(target, Placeholder(type, f.Name, owner));
                }
                else if (value is Array array && IsArt(type.GetElementType()))
                {
                    for (int i = 0; i < array.Length; i++)
                    {
                        if (array.GetValue(i) == null)
                        {
                            array.SetValue(Placeholder(type.GetElementType(), f.Name + i, owner), i);
                        }
                    }
                }
                else if (value is IList list && type.IsGenericType && IsArt(type.GetGenericArguments()[0]))
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i] == null)
                        {
                            list[i] = Placeholder(type.GetGenericArguments()[0], f.Name + i, owner);
                        }
                    }
                }
                else if (value != null && !type.IsValueType && !(value is string) && !(value is Object) && type.IsSerializable
                    && type.Assembly != typeof(Object).Assembly && !(value is IEnumerable))
                {
                    Fill(value, owner);
                }
                else if (value is IEnumerable items && !(value is string) && !(value is Object))
                {
                    foreach (object item in items)
                    {
                        if (item != null && !(item is Object) && !item.GetType().IsValueType && item.GetType().IsSerializable
                            && item.GetType().Assembly != typeof(Object).Assembly && !(item is string))
                        {
                            Fill(item, owner);
                        }
                    }
                }
            }
        }

        private static bool IsArt(Type type)
        {
            string space = type.Namespace ?? "";
            return typeof(Object).IsAssignableFrom(type) && type.Assembly == typeof(Object).Assembly && !type.IsAbstract
                && type != typeof(Object) && type != typeof(Component) && type != typeof(MonoBehaviour) && type != typeof(Behaviour)
                && type != typeof(ScriptableObject) && (space.StartsWith("UnityEngine") || space == "TMPro");
        }

        private static Object Placeholder(Type type, string name, GameObject owner)
        {
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
            {
                Object art = (Object)Activator.CreateInstance(type, true);
                art.name = name;
                return art;
            }
            // Placeholder GameObjects, and those made for placeholder components, are attached as
            // extra children of the owner, so they appear in its hierarchy, unlike in Unity.
            GameObject go = new GameObject(name, owner.isAsset, type == typeof(RectTransform));
            go.transform.AttachQuietly(owner.transform);
            if (type == typeof(GameObject))
            {
                return go;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return go.transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            return c;
        }
    }
}
