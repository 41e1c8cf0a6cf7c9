/*
 * Moves a Transform over several frames as coroutines, easing its position between two points.
 * TranslateTo and the offset overload both pass through to the three-point Translation, which
 * works out a rate from either a duration or a speed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveObject : MonoBehaviour
{
    public static MoveObject use = null;
    private void Awake()
    {
        // Later instances leave the first stored instance in place and are not destroyed.
        if (use)
        {
            return;
        }
        use = this;
    }

    #region ===== TranslateTo =====
    public IEnumerator TranslateTo(Transform thisTransform, Vector3 endPos, float value, MoveType moveType, Action onComplete = null)
    {
        yield return Translation(thisTransform, thisTransform.position, endPos, value, moveType, onComplete);
    }
    #endregion

    #region ===== Translate =====
    public IEnumerator Translation(Transform thisTransform, Vector3 endPos, float value, MoveType moveType, Action onComplete = null)
    {
        yield return Translation(thisTransform, thisTransform.position, thisTransform.position + endPos, value, moveType, onComplete);
    }
    #endregion

    #region ===== Translation =====
    public IEnumerator Translation(Transform thisTransform, Vector3 startPos, Vector3 endPos, float value, MoveType moveType, Action onComplete = null)
    {
        // Time with value 2 gives rate 0.5, so about two seconds; Speed with value 4 over distance
        // 8 also gives 0.5.
        float rate = moveType == MoveType.Time ? 1.0f / value : 1.0f / Vector3.Distance(startPos, endPos) * value;
        float t = 0.0f;
        while (t < 1.0f)
        {
            t += Time.deltaTime * rate;
            // SmoothStep clamps t to the range 0 to 1, so the final frame lands exactly on endPos
            // even when t overshoots.
            thisTransform.position = Vector3.Lerp(startPos, endPos, Mathf.SmoothStep(0.0f, 1.0f, t));
            yield return null;
        }
        if(onComplete != null)
        {
            onComplete();
        }
    }
    #endregion

    public enum MoveType
    {
        Time,
        Speed
    }
}
