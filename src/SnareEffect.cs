/*
 * Pooled snare: OnObjectReuse records its parent, and Destroy, run directly or after
 * MakeTimeLive's delay, deactivates it and restores that parent and unit scale.
 */
using DG.Tweening;
using UnityEngine;

public class SnareEffect : MonoBehaviour, IReusable
{
    Transform rootParent;

    public void OnObjectReuse()
    {
        rootParent = transform.parent;
    }

    public void MakeTimeLive(float timeLive)
    {
        StartCoroutine(CoroutineUtils.WaitSeconds(timeLive, delegate
        {
            Destroy();
        })  );
    }

    public void Destroy()
    {
        gameObject.SetActive(false);
        transform.parent = rootParent;
        transform.localScale = Vector3.one;
    }
}
