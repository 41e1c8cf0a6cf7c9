/*
 * Pooled effect that records its parent on reuse. Ten seconds later it hides itself, restores that
 * parent and resets scale to one.
 */
using UnityEngine;

public class Skill3__90004: MonoBehaviour, IReusable
{
    Transform rootParent;
    public void Destroy()
    {
        gameObject.SetActive(false);
        // Returns the object to the parent it had at reuse, even if something reparented it since.
        transform.parent = rootParent;
        transform.localScale = Vector3.one;
    }

    public void OnObjectReuse()
    {
        rootParent = transform.parent;
        Invoke("Destroy", 10f);
    }
}
