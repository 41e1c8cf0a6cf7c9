/*
 * Pooled hit box that stuns for 2.5 seconds and damages every collider in the target layers. The
 * box is shifted by an inspector offset and has no tag, side or tower check.
 */
using UnityEngine;

public class Skill2__90005 : MonoBehaviour, IReusable
{
    [SerializeField]
    public LayerMask targetLayerMask;

    [SerializeField]
    Vector2 size;
    [SerializeField]
    Vector3 offset;

    [HideInInspector]
    public int id;
    [HideInInspector]
    public float damage;
    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {

    }
    public void OnAttackTrigger()
    {
        // The offset is added in world space, so it does not follow the object's rotation or
        // scale.
        Collider2D[] hitColliders = Physics2D.OverlapBoxAll(transform.position + offset, size, 0f, targetLayerMask);
        foreach (Collider2D c in hitColliders)
        {
            // Skips destroyed colliders only.
            if (c)
            {
                c.GetComponent<IEffect>().Stun(2.5f);
                c.GetComponent<IHealth>().ApplyDamage(id, damage);
            }
        }
    }
}
