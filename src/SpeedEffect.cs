/*
 * Saves its parent on reuse, and when Destroy deactivates it, reattaches it to that parent; scale
 * is left untouched.
 */
using UnityEngine;

public class SpeedEffect : MonoBehaviour, IReusable
{
    private Transform rootParent;

    public void Destroy()
    {
        /* Methods Destroy -> GameObject.SetActive(false) */
        gameObject.SetActive(false);
        transform.parent = rootParent;
    }

    public void OnObjectReuse()
    {
        rootParent = transform.parent;
    }
}
