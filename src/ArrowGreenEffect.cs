/*
 * Pooled arrow that, while its collider is on, pushes and slows each soldier it touches and deals
 * damage to it, then deactivates 3 s after reuse.
 */
using DG.Tweening;
using UnityEngine;

public class ArrowGreenEffect : MonoBehaviour, IReusable
{
    [SerializeField] private BoxCollider2D boxCollider;
    public float targetPos;
    [HideInInspector] public float damage;
    public bool isFlip;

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
            var health = collision.gameObject.GetComponent<IHealth>();
            // Damage is applied only when the soldier also carries an IEffect; the push flag
            // passed is the opposite of isFlip.
            if (effect != null)
            {
                effect.PushAndSlow(!isFlip);
                health.ApplyDamage(damage);
            }
        }
    }

}
