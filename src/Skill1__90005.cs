/*
 * Pooled hit area: OnAttackTrigger damages every collider in the target layers within 0.4 units.
 * It checks no tag, side or tower.
 */
using UnityEngine;

public class Skill1__90005 : MonoBehaviour, IReusable
{
    [SerializeField]
    public LayerMask targetLayerMask;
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
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(transform.position, 0.4f, targetLayerMask);
        foreach (Collider2D c in hitColliders)
        {
            // Unity's bool conversion skips colliders that have been destroyed.
            if (c)
            {
                c.GetComponent<IHealth>().ApplyDamage(id, damage);
            }
        }
    }
}
