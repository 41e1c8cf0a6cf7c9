using UnityEngine;

/// <summary>
/// Error messages of the game's own code.
/// </summary>
public static class DebugLog
{
    public static void Error(object message)
    {
        Debug.LogError(message);
    }
}
