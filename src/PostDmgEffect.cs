/*
 * Pooled 7 s zone that, on each 0.5 s step, calls IncreaseDamage(30, …) through IEffect on
 * monsters within 1.5 units, then deactivates itself.
 */
using DG.Tweening;
using UnityEngine;

public class PostDmgEffect : MonoBehaviour, IReusable
{
    public LayerMask targetLayerMask;
    private float timeElapsed;

    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {
        timeElapsed = 7f;
        StartCoroutine(CoroutineUtils.Blink(7f, 0.5f,
        delegate (bool bValue) {
            timeElapsed -= 0.5f;
            Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, 1.5f, targetLayerMask);
            foreach (Collider2D col in colliders)
            {
                if (col.gameObject.CompareTag("Monster") && col.gameObject.GetComponent<IEffect>() != null)
                {
                    // The duration passed is the zone's remaining time, so it shrinks each step,
                    // e.g. 6.5 on the first step.
                    col.gameObject.GetComponent<IEffect>().IncreaseDamage(30, timeElapsed);
                }
            }
        },
        delegate 
        {
            Destroy();
        }
        )
        );
        // Reads timeElapsed as it stands after the coroutine starts; both this timer and the
        // coroutine's completion call Destroy.
        Invoke("Destroy", timeElapsed);
    }

    void Start()
    {
    }

}
