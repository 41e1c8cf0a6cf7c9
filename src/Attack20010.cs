/*
 * Boss with two melee attacks. In normal mode they splash rolled damage, doubled for Attack1. In
 * special mode they either call SpecialAttack for debuffs or a summon, or hit a tower directly,
 * because towers never reach SpecialAttack.
 */
using UnityEngine;

public class Attack20010 : MonsterAttackBase
{
    BossController boss;

    public override void Start()
    {
        boss = GetComponent<BossController>();
    }

    public override void Attack1()
    {
        if (boss.target != null
            && boss.soldierBase != null)
        {
            if (!boss.isSpecialAtk)
            {
                int damage = Random.Range(boss.atkMin, boss.atkMax);
                // The doubled roll with atkMin 10 and atkMax 20 is 20 to 38, and always even.
                boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage * 2, 0.1f);
            }
            else
            {
                if (!boss.soldierBase.isTower)
                {
                    SpecialAttack();
                }
                else
                {
                    int damage = Random.Range(boss.atkMin, boss.atkMax);
                    // A tower takes the doubled roll alone, with no neighbour splash.
                    boss.soldierBase.iHealth.ApplyDamage(damage * 2);
                }
            }
        }
    }

    public override void Attack2()
    {
        if (boss.target != null
           && boss.soldierBase != null)
        {
            if (!boss.isSpecialAtk)
            {
                int damage = Random.Range(boss.atkMin, boss.atkMax);
                boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.5f);
            }
            else
            {
                if (!boss.soldierBase.isTower)
                {
                    SpecialAttack();
                }
                else
                {
                    int damage = Random.Range(boss.atkMin, boss.atkMax);
                    boss.soldierBase.iHealth.ApplyDamage(damage);
                }
            }
        }
    }

    void SpecialAttack()
    {
        // Rolls 0 to 79 of 0 to 99, an 80% chance, give armor break and slow. The other 20% summon
        // three monsters at the boss.
        if (UnityEngine.Random.Range(0, 100) < 80)
        {
            boss.soldierBase.ArmorBreaking(5);
            boss.soldierBase.Slow();
        }
        else
        {
            boss.gameManager.BossSpawnThreeMonster(boss.selfTransform.position);
        }
    }
}
