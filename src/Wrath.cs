/*
 * When reused, applies Wrath to every Soldier-tagged collider in a 2.8 by 1 box on the target
 * layers, then deactivates itself after timeDestroy seconds.
 */
using UnityEngine;

public class Wrath : MonoBehaviour, IReusable
{
    public float timeDestroy;
    public LayerMask targetLayerMask;
    public void Destroy()
    {
        /* Method Destroy -> GameObject.SetActive(false) */
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {
        var collider2Ds = Physics2D.OverlapBoxAll(transform.position, new Vector2(2.8f, 1f), 0, targetLayerMask);
        foreach (var collider2D in collider2Ds)
        {
            if (collider2D.gameObject.CompareTag("Soldier"))
            {
                // Each Soldier-tagged hit is expected to have an IEffect component.
                collider2D.gameObject.GetComponent<IEffect>().Wrath();
            }
        }
        Invoke(nameof(Destroy), timeDestroy);
    }
}
