using UnityEngine;

/// <summary>
/// Short messages to the player.
/// </summary>
public static class Utils
{
    /// <summary>
    /// Shows a toast (Resources/ui/Toast) that fades in and out by itself.
    /// </summary>
    public static void ShowToast(string message, int width = 800, int height = 50)
    {
        GameObject toast = Object.Instantiate(Resources.Load<GameObject>("ui/Toast"));
        toast.GetComponent<Toast>().Initialize(message, width, height);
    }
}
