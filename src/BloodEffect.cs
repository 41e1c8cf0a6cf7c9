/*
 * Pooled blood visual: nothing to reset on reuse, and Destroy just deactivates it.
 */
using DG.Tweening;
using UnityEngine;

public class BloodEffect : MonoBehaviour, IReusable
{
    public void OnObjectReuse()
    {
    }

    public void Destroy()
    {
        gameObject.SetActive(false);
    }
}
