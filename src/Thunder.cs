/*
 * When reused, runs CoroutineUtils.Blink for timeDestroy with a 1-second argument; each step
 * callback hits Monster-tagged colliders in a 2 by 0.5 box with Thunder, and the finish callback
 * deactivates the object.
 */
using UnityEngine;

public class Thunder : MonoBehaviour, IReusable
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
        // Destroy is also scheduled after timeDestroy, separately from the coroutine.
        Invoke(nameof(Destroy), timeDestroy);
        StartCoroutine(CoroutineUtils.Blink(timeDestroy, 1f, a =>
        {
            var collider2Ds = Physics2D.OverlapBoxAll(transform.position, new Vector2(2f, 0.5f), 0, targetLayerMask);
            foreach (var collider2D in collider2Ds)
            {
                if (collider2D.gameObject.CompareTag("Monster"))
                {
                    collider2D.gameObject.GetComponent<IEffect>().Thunder();
                }
            }
        }, () => { Destroy(); }));
    }
	
}
