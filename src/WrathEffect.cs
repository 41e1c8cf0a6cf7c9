/*
 * Remembers its parent on reuse; Destroy deactivates it and reattaches it to that parent, without
 * resetting scale.
 */
using UnityEngine;

public class WrathEffect : MonoBehaviour, IReusable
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
