/*
 * Pooled hit box that damages non-tower Monster targets carrying MonsterController. OnObjectReuse
 * caches the transform and sets a 2 by 0.8 box.
 */
using UnityEngine;

public class Skill3__90001 : MonoBehaviour, IReusable
{
    [SerializeField]
    private LayerMask targetLayerMask;
    private Transform selfTransform;

    private Vector2 size;
    public float _damage;

    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {
        // AttackTrigger reads selfTransform and size, so OnObjectReuse has to run first. Before
        // that, selfTransform is null and size is zero.
        selfTransform = transform;
        size = new Vector2(2f, 0.8f);
    }

    public void AttackTrigger()
    {
        Collider2D[] hitColliders = Physics2D.OverlapBoxAll(selfTransform.position, size, 0f, targetLayerMask);


        foreach (var c in hitColliders)
        {
            // Monster tag, MonsterController and a false isTower are all required before damage.
            if (c.gameObject.CompareTag("Monster") && c.gameObject.GetComponent<MonsterController>() != null && !c.gameObject.GetComponent<MonsterController>().isTower)
            {
                c.gameObject.GetComponent<IHealth>().ApplyDamage(_damage);
            }
        }
    }
}
