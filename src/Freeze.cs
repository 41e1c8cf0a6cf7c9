/*
 * When reused, freezes every Monster-tagged collider in a 3 by 1 box on the target layers, then
 * deactivates itself after timeDestroy seconds.
 */
using UnityEngine;

public class Freeze : MonoBehaviour, IReusable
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
        var collider2Ds = Physics2D.OverlapBoxAll(transform.position, new Vector2(3f, 1f), 0, targetLayerMask);
        foreach (var collider2D in collider2Ds)
        {
            if (collider2D.gameObject.CompareTag("Monster"))
            {
                // Assumes every Monster-tagged hit carries an IEffect component.
                collider2D.GetComponent<IEffect>().Freeze();
            }
        }
        Invoke(nameof(Destroy), timeDestroy);
    }
}
