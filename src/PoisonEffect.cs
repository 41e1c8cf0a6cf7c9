/*
 * Records its parent on reuse; Destroy deactivates it, restores that parent and resets local scale
 * to one.
 */
using UnityEngine;

public class PoisonEffect : MonoBehaviour, IReusable
{
    private Transform rootParent;

    public void Destroy()
    {
        /* Methods Destroy -> GameObject.SetActive(false) */
        gameObject.SetActive(false);
        transform.parent = rootParent;
        transform.localScale = Vector3.one;
    }

    public void OnObjectReuse()
    {
        rootParent = transform.parent;
    }
}
