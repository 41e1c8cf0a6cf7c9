using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Straight and lobbed moves at a speed, reported each frame.
/// </summary>
public static class MotionUtils
{
    public static IEnumerator Linear(Vector3 from, Vector3 to, Action<Vector3> onUpdate, Action onComplete, float speed)
    {
        return Move(from, () => to, onUpdate, onComplete, speed);
    }

    /// <summary>
    /// As Linear, following the target as it moves, to where it was last seen once it is gone.
    /// </summary>
    public static IEnumerator LinearObject(Vector3 from, GameObject target, Action<Vector3> onUpdate, Action onComplete, float speed)
    {
        Vector3 last = target.transform.position;
        return Move(from, () => target ? last = target.transform.position : last, onUpdate, onComplete, speed);
    }

    public static IEnumerator Curve(Vector3 from, Vector3 to, Action<Vector3> onUpdate, Action onComplete, float speed, float gravity = 9.81f)
    {
        return ProjectileUtils.Curve(from, to, value => onUpdate(value), onComplete, speed, gravity);
    }

    private static IEnumerator Move(Vector3 from, Func<Vector3> to, Action<Vector3> onUpdate, Action onComplete, float speed)
    {
        Vector3 position = from;
        for (Vector3 end = to(); position != end; end = to())
        {
            position = Vector3.MoveTowards(position, end, speed * Time.deltaTime);
            onUpdate(position);
            if (position != end)
            {
                yield return null;
            }
        }
        onComplete();
    }
}
