/*
 * Boss with two melee attacks that differ only in the second argument to the neighbour-damage
 * call, 0.2 versus 0.5. In special mode either attack summons three monsters at the boss instead
 * of dealing damage.
 */
using UnityEngine;

public class Attack20008 : MonsterAttackBase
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
                boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.2f);
            }
            else
            {
                // Unlike the 50/50 splits elsewhere, special mode here always summons.
                boss.gameManager.BossSpawnThreeMonster(boss.selfTransform.position);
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
                boss.gameManager.BossSpawnThreeMonster(boss.selfTransform.position);
            }
        }
    }
}
