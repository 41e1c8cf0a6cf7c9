/*
 * Pooled fire projectile that drops onto its target spot and then burns the first soldier it
 * touches, once, before its collider shuts off.
 */
using DG.Tweening;
using UnityEngine;

public class FireEffect : MonoBehaviour, IReusable
{
    [SerializeField] private Animator animator;
    [SerializeField] private BoxCollider2D boxCollider;
    [HideInInspector] public Vector3 targetPos;
    [HideInInspector] public float damage;

    public void Destroy()
    {
        gameObject.SetActive(false);
        boxCollider.enabled = false;
    }

    public void OnObjectReuse()
    {
        boxCollider.enabled = false;
        // From() starts the move 4 units above targetPos.y and ends at the current position over
        // 0.5 s; the collider stays off until landing, so nothing is hit mid-fall.
        transform.DOMoveY(targetPos.y + 4f, 0.5f).From()
            .SetEase(Ease.Linear)
            .OnComplete(() =>
        {
            boxCollider.enabled = true;
            animator.SetTrigger("play");
            
        });
    }

    public void Dead()
    {
        boxCollider.enabled = false;
        animator.SetTrigger("dead");
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Soldier"))
        {
            var iHealth = collision.gameObject.GetComponent<IHealth>();
            if(iHealth != null)
            {
                boxCollider.enabled = false;
                iHealth.ApplyDamage(damage);
            }
        }
    }
}
