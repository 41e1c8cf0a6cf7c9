/*
 * Remembers its parent when reused and, after 3.1 seconds, triggers the animator's "play"; Destroy
 * deactivates it, reattaches it to that parent and resets its scale.
 */
using UnityEngine;

public class FreezeEffect : MonoBehaviour, IReusable
{
    [SerializeField] private Animator animator;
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
        StartCoroutine(CoroutineUtils.WaitSeconds(3.1f, () => { animator.SetTrigger("play"); }));
    }
}
