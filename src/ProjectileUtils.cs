using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Lobbed flights: the projectile goes from one point to another at a speed, rising and falling
/// under gravity on the way.
/// </summary>
public static class ProjectileUtils
{
    public static IEnumerator Curve(Vector2 from, Vector2 to, Action<Vector2> onUpdate, Action onComplete, float speed, float gravity = 9.81f)
    {
        return Fly(from, () => to, onUpdate, onComplete, speed, gravity);
    }

    /// <summary>
    /// As Curve, landing where the target is at the time, or where it was last seen.
    /// </summary>
    public static IEnumerator CurveObject(Vector2 from, GameObject target, Action<Vector2> onUpdate, Action onComplete, float speed, float gravity = 9.81f)
    {
        Vector2 last = target.transform.position;
        return Fly(from, () => target ? last = target.transform.position : last, onUpdate, onComplete, speed, gravity);
    }

    private static IEnumerator Fly(Vector2 from, Func<Vector2> to, Action<Vector2> onUpdate, Action onComplete, float speed, float gravity)
    {
        float duration = Vector2.Distance(from, to()) / speed;
        for (float t = Time.deltaTime; t < duration; t += Time.deltaTime)
        {
            onUpdate(Vector2.Lerp(from, to(), t / duration) + Vector2.up * (0.5f * gravity * t * (duration - t)));
            yield return null;
        }
        onUpdate(to());
        onComplete();
    }
}
