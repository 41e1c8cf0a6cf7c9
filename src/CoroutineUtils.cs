using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Coroutines for delays, repeating ticks and tweened values; start them with StartCoroutine.
/// </summary>
public static class CoroutineUtils
{
    public static IEnumerator WaitSeconds(float seconds, Action callback)
    {
        yield return new WaitForSeconds(seconds);
        callback();
    }

    /// <summary>
    /// Calls onBlink every interval with a value that flips each time, for the duration, then onComplete.
    /// </summary>
    public static IEnumerator Blink(float duration, float interval, Action<bool> onBlink, Action onComplete)
    {
        bool on = false;
        for (float elapsed = interval; elapsed <= duration + 0.0001f; elapsed += interval)
        {
            yield return new WaitForSeconds(interval);
            on = !on;
            onBlink(on);
        }
        if (onComplete != null)
        {
            onComplete();
        }
    }

    /// <summary>
    /// Calls onUpdate each frame with a value going from one end to the other over the duration, then onComplete.
    /// </summary>
    public static IEnumerator Lerp(float duration, float from, float to, Action<float> onUpdate, Action onComplete)
    {
        for (float elapsed = 0f; elapsed < duration; elapsed += Time.deltaTime)
        {
            onUpdate(Mathf.Lerp(from, to, elapsed / duration));
            yield return null;
        }
        onUpdate(to);
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
