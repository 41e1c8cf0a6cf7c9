/*
 * Gives melee attacks to a monster that hits a soldier or, when hypnotized, another monster.
 * Attack1 applies plain damage to one target, while Attack2 uses the neighbour damage with 0.1.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Attack13008 : MonsterAttackBase
{
    public override void Attack1()
    {
        if (monster.target != null)
        {
            if (monster.soldierBase != null || monster.monsterBase != null)
            {
                var damage = UnityEngine.Random.Range(monster.atkMin, monster.atkMax);
                // A hypnotized monster skips the soldier and strikes monsterBase. If that is null
                // too, the rolled damage is never applied.
                if (!monster.isHypnotize && monster.soldierBase != null)
                {
                    monster.soldierBase.iHealth.ApplyDamage(damage);
                }
                else if (monster.monsterBase != null)
                {
                    monster.monsterBase.iHealth.ApplyDamage(damage);
                }
            }
        }
    }

    public override void Attack2()
    {
        if (monster.target != null)
        {
            if (monster.soldierBase != null || monster.monsterBase != null)
            {
                var damage = UnityEngine.Random.Range(monster.atkMin, monster.atkMax);
                if (!monster.isHypnotize && monster.soldierBase != null)
                {
                    // Attack2 differs from Attack1 only in using the neighbour damage call with
                    // 0.1.
                    monster.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.1f);
                }
                else if (monster.monsterBase != null)
                {
                    monster.monsterBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.1f);
                }
            }
        }
    }
}
