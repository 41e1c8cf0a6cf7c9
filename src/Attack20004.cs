/*
 * Boss melee set: Attack1 splashes rolled damage onto neighbours, Attack2 hits one target for 1.3
 * times the roll, and Skill1 hits every Soldier within 0.75 for 1.5 times. The three AttackSkill
 * methods form a sweep. AttackSkillFirst gathers targets within 0.85 into colTargets and hits
 * those level with or left of the boss. AttackSkillAhead hits that same set on that side again,
 * and AttackSkillBack hits those to the right, so First must run before the other two. These three
 * read the inherited monster rather than boss.
 */
using UnityEngine;

public class Attack20004 : MonsterAttackBase
{
    BossController boss;

    /// <summary>
    /// Shared by the three AttackSkill methods, but only AttackSkillFirst assigns it, so Ahead and
    /// Back act on the set from the latest First call.
    /// </summary>
    Collider2D[] colTargets;
    public override void Start()
    {
        boss = GetComponent<BossController>();
    }

    public override void Attack1()
    {

        if (boss.target != null
            && boss.soldierBase != null)
        {
            // With atkMin 10 and atkMax 20, the integer Range gives 10 to 19, since its upper
            // bound is excluded.
            int damage = Random.Range(boss.atkMin, boss.atkMax);
            boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.25f);
        }
    }

    public override void Attack2()
    {
        if (boss.target != null
            && boss.soldierBase != null)
        {
            int damage = Random.Range(boss.atkMin, boss.atkMax);
            boss.soldierBase.iHealth.ApplyDamage(damage * 1.3f);
        }
    }

    public override void Skill1()
    {
        Collider2D[] hitTargets = Physics2D.OverlapCircleAll(boss.centerPoint, 0.75f, boss.targetLayerMask.value);
        for (int i = 0; i < hitTargets.Length; i++)
        {
            if (hitTargets[i].gameObject.CompareTag("Soldier") && hitTargets[i].gameObject.GetComponent<IHealth>() != null)
            {
                float damage = UnityEngine.Random.Range(boss.atkMin, boss.atkMax);
                // Each soldier gets its own roll scaled by 1.5, so a roll of 12 deals 18.
                hitTargets[i].gameObject.GetComponent<IHealth>().ApplyDamage(damage * 1.5f);
            }
        }
    }

    public void AttackSkillAhead()
    {
        float damage = UnityEngine.Random.Range(monster.atkMin, monster.atkMax);

        if (!monster.isHypnotize)
        {
            for (int i = 0; i < colTargets.Length; i++)
            {
                // Soldiers at or left of the boss's x are hit, so one at exactly the same x counts
                // here and in First, never in Back.
                if (colTargets[i].gameObject.CompareTag("Soldier"))
                    if (colTargets[i].transform.position.x <= transform.position.x && colTargets[i].gameObject.GetComponent<IHealth>() != null)
                    {
                        // The roll is divided by 1.5, so a roll of 15 deals 10 to each soldier.
                        colTargets[i].gameObject.GetComponent<IHealth>().ApplyDamage(damage/1.5f);
                    }
            }
        }
        else
        {
            // While hypnotized, the boss puts the full roll on its own monsterBase and skips the
            // soldiers.
            monster.monsterBase.iHealth.ApplyDamage(damage);
        }

        // Reflection takes half the roll and runs whether or not the boss is hypnotized.
        if (monster.soldierBase && monster.soldierBase.isReflect)
        {
            monster.soldierBase.ReflectDamage(gameObject, damage * 0.5f);
        }

        SoundManager.Play("MeleeAttackSFX");
    }

    public void AttackSkillBack()
    {
        float damage = UnityEngine.Random.Range(monster.atkMin, monster.atkMax);

        if (!monster.isHypnotize)
        {
            for (int i = 0; i < colTargets.Length; i++)
            {
                // Strictly right of the boss, the side opposite to Ahead and First.
                if (colTargets[i].gameObject.CompareTag("Soldier"))
                    if (colTargets[i].transform.position.x > transform.position.x && colTargets[i].gameObject.GetComponent<IHealth>() != null)
                    {
                        colTargets[i].gameObject.GetComponent<IHealth>().ApplyDamage(damage/1.5f);
                    }
            }
        }
        else
        {
            monster.monsterBase.iHealth.ApplyDamage(damage);
        }

        if (monster.soldierBase && monster.soldierBase.isReflect)
        {
            monster.soldierBase.ReflectDamage(gameObject, damage * 0.5f);
        }

        SoundManager.Play("MeleeAttackSFX");
    }

    public void AttackSkillFirst()
    {
        float damage = UnityEngine.Random.Range(monster.atkMin, monster.atkMax);

        if (!monster.isHypnotize)
        {
            // Only this call refreshes colTargets, before any of the sweep's hits use it.
            colTargets = Physics2D.OverlapCircleAll(monster.centerPoint, 0.85f, monster.targetLayerMask.value);

            for (int i = 0; i < colTargets.Length; i++)
            {
                if (colTargets[i].gameObject.CompareTag("Soldier"))
                    if (colTargets[i].transform.position.x <= transform.position.x && colTargets[i].gameObject.GetComponent<IHealth>() != null)
                    {
                        colTargets[i].gameObject.GetComponent<IHealth>().ApplyDamage(damage/1.5f);
                    }
            }
        }
        else
        {
            monster.monsterBase.iHealth.ApplyDamage(damage);
        }

        if (monster.soldierBase && monster.soldierBase.isReflect)
        {
            monster.soldierBase.ReflectDamage(gameObject, damage * 0.5f);
        }

        SoundManager.Play("MeleeAttackSFX");
    }
}
