/*
 * Pooled arrow that calls PushAndStun(3f, isFace) on each soldier with an IEffect that it enters,
 * and deactivates 3 s after reuse.
 */
using DG.Tweening;
using UnityEngine;

public class PushArrowEffect : MonoBehaviour, IReusable
{
    [SerializeField] private BoxCollider2D boxCollider;
    [HideInInspector] public float targetPos;
    public bool isFace;

    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {
        boxCollider.enabled = true;
        Invoke("Destroy", 3f);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Soldier"))
        {
            var effect = collision.gameObject.GetComponent<IEffect>();
            if(effect != null)
            {
                // The collider stays enabled after a hit, so every soldier the arrow passes
                // through is affected.
                effect.PushAndStun(3f, isFace);
            }
        }
    }
}
