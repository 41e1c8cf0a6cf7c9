using UnityEngine;

/// <summary>
/// JsonUtility reads no top-level array, so an array reply is wrapped as {"Items": [...]} first.
/// </summary>
public static class JsonHelper
{
    [System.Serializable]
    private class Wrapper<T>
    {
        public T[] Items;
    }

    public static string FixJson(string value)
    {
        return "{\"Items\":" + value + "}";
    }

    public static T[] FromJson<T>(string json)
    {
        return JsonUtility.FromJson<Wrapper<T>>(json).Items;
    }
}
