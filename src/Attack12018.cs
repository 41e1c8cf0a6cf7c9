/*
 * Boss attacks that run through a BossController found on the same GameObject in Start, so Start
 * must run before any attack or skill or boss is null. Every attack and skill acts only on
 * soldiers and none checks a hypnotized flag. The attacks hit through ApplyDamageToNeighbourOject,
 * and the skills hit circles or lines found by Physics2D queries.
 */
using UnityEngine;

public class Attack12018 : MonsterAttackBase
{
    private BossController boss;

    public override void Start()
    {
        this.boss = base.GetComponent<BossController>();
    }

    public override void Attack1()
    {
        if (boss.target != null && boss.soldierBase != null)
        {
            float damage = Random.Range(boss.atkMin, boss.atkMax);
            // Attack1 doubles the rolled damage and passes 0.1; Attack2 below passes the plain
            // damage with 0.3.
            boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage * 2.0f, 0.1f);
        }
    }

    public override void Attack2()
    {
        if (boss.target != null && boss.soldierBase != null)
        {
            float damage = Random.Range(boss.atkMin, boss.atkMax);
            boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.3f);
        }
    }

    #region SKILL
    public override void Skill1()
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(boss.centerPoint, 2.0f, (int)boss.targetLayerMask);

        foreach (Collider2D col in colliders)
        {
            if (col.CompareTag("Soldier") && col.gameObject.GetComponent<IHealth>() != null)
            {
                col.gameObject.GetComponent<IHealth>().ApplyDamage(boss.atk * 2.2f);
            }
        }
    }

    public override void Skill2()
    {
        // Rays go right when isFacing is false and left when it is true.
        Vector2 dir = boss.isFacing == false ? Vector2.right : -Vector2.right;

        for (int i = 0; i < 3; i++)
        {
            // Three rays start at the boss position and step upward by
            // verticalDistanceBetweenRays, at 0, 1 and 2 times that spacing. A soldier crossed by
            // more than one ray takes the damage once per ray.
            Vector2 pos = new Vector2(boss.selfTransform.position.x, boss.selfTransform.position.y + i * boss.verticalDistanceBetweenRays);
            RaycastHit2D[] hits = Physics2D.RaycastAll(pos, dir, 2.0f, (int)boss.targetLayerMask);

            foreach (RaycastHit2D hit in hits)
            {
                if (hit.collider.CompareTag("Soldier"))
                {
                    hit.collider.gameObject.GetComponent<IHealth>().ApplyDamage(boss.atk * 3);
                }
            }
        }
    }

    public override void Skill3()
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(boss.centerPoint, 2.2f, (int)boss.targetLayerMask);

        foreach (Collider2D col in colliders)
        {
            if (col.CompareTag("Soldier"))
            {
                if (col.gameObject.GetComponent<IHealth>() != null) col.gameObject.GetComponent<IHealth>().ApplyDamage(boss.atk);
                if (col.gameObject.GetComponent<IEffect>() != null) col.gameObject.GetComponent<IEffect>().Stun(3.0f);
            }
        }
    }
    #endregion
}
