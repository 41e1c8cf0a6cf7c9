/*
 * Bullet-based hit box that damages targets in a box around pivotPoint when OnEventAttack runs.
 * The damage value is inherited from BulletBaseClass. Target choice depends on
 * GameStatic.isPVPMode.
 */
using UnityEngine;

public class Skill3__90002 : BulletBaseClass, IReusable
{
    [SerializeField]
    public LayerMask targetLayerMask;

    [SerializeField]
    private Transform pivotPoint;
    [SerializeField]
    Vector2 size;

    public string targetTag;
    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {
        
    }
    public void OnEventAttack()
    {
        // The box is centred on pivotPoint rather than this object, and it is axis aligned.
        Collider2D[] hitColliders = Physics2D.OverlapBoxAll(pivotPoint.position, size, 0f, targetLayerMask);
        if (GameStatic.isPVPMode)
        {
            foreach (Collider2D c in hitColliders)
            {
                // In PVP targetTag picks which side is hit. Any SoldierController unit with that
                // tag is damaged, towers included.
                if (c.gameObject.CompareTag(targetTag) && c.gameObject.GetComponent<SoldierController>() != null)
                {
                    c.gameObject.GetComponent<IHealth>().ApplyDamage(damage);
                }
            }
        }
        else
        {
            foreach (Collider2D c in hitColliders)
            {
                // Outside PVP the tag is fixed to Monster, and towers are skipped.
                if (c.gameObject.CompareTag("Monster") && c.gameObject.GetComponent<MonsterController>() != null && !c.gameObject.GetComponent<MonsterController>().isTower)
                {
                    c.gameObject.GetComponent<IHealth>().ApplyDamage(damage);
                }
            }
        }
    }
}
