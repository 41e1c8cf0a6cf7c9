// Stand-in for Unity's Instantiate: copies an object with its children and components, pointing references inside the original at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal static class Cloner
    {
        public static Object Clone(Object original, Transform parent, Vector3? position = null, Quaternion? rotation = null)
        {
            if (original is ScriptableObject || !(original is GameObject || original is Component))
            {
                Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
                CopyFields(original, copy, new Dictionary<Object, Object>());
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = Create(source, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            // With a parent, the position and rotation arguments are ignored and the copy keeps
            // its local transform, while Unity's Instantiate with a position, rotation and parent
            // places the copy at that world position and rotation.
            if (parent != null)
            {
                root.transform.SetParent(parent, false);
            }
            else
            {
                root.transform.position = position ?? source.transform.position;
                root.transform.rotation = rotation ?? source.transform.rotation;
            }
            Engine.Refresh(root);
            return map[original];
        }

        private static GameObject Create(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false, source.transform is RectTransform);
            copy.SetActiveQuietly(source.activeSelf);
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Create(child.gameObject, map);
                childCopy.transform.AttachQuietly(copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Copies what Unity keeps of an object: the serialized fields of the game's classes and the state of the
        /// engine's own, with references into the copied tree remapped.
        /// </summary>
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                f.SetValue(to, Copy(f.GetValue(from), map));
            }
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (t.Assembly == engine)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsNotSerialized && !f.IsInitOnly)
                        {
                            yield return f;
                        }
                    }
                }
                else
                {
                    foreach (FieldInfo f in JsonUtility.SerializedFields(t).Where(x => x.DeclaringType == t))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                    return value;
                case Array array:
                    Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        arrayCopy.SetValue(Copy(array.GetValue(i), map), i);
                    }
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    IList listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        listCopy.Add(Copy(item, map));
                    }
                    return listCopy;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || !type.IsSerializable || type.Namespace == "System" || type.Assembly == typeof(Object).Assembly)
            {
                return value;
            }
            object copy = RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
