using UnityEngine;

/// <summary>
/// Arrays kept in PlayerPrefs as one string each: the strings joined by a separator that Base64 and
/// numbers never hold.
/// </summary>
public static class PlayerPrefsX
{
    private const char Separator = '|';

    public static bool SetStringArray(string key, string[] value)
    {
        PlayerPrefs.SetString(key, string.Join(Separator.ToString(), value));
        return true;
    }

    public static string[] GetStringArray(string key)
    {
        string stored = PlayerPrefs.GetString(key);
        return stored.Length == 0 ? new string[0] : stored.Split(Separator);
    }

    public static bool SetIntArray(string key, int[] value)
    {
        return SetStringArray(key, System.Array.ConvertAll(value, v => v.ToString()));
    }

    public static int[] GetIntArray(string key)
    {
        return System.Array.ConvertAll(GetStringArray(key), int.Parse);
    }
}
