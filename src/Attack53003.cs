/*
 * Melee soldier whose Attack1 calls ApplyDamageToNeighbourOject with the roll and 0.1, while
 * Attack2 calls plain ApplyDamage. Both need a target and a monsterBase.
 */
using System;
using UnityEngine;

public class Attack53003 : SoldierAttackBase
{
    public Attack53003()
    {
    }

    public override void Attack1()
    {
        if (soldier.target != null && soldier.monsterBase != null)
        {
            float damage = UnityEngine.Random.Range(soldier.atkMin, soldier.atkMax);
            // This is the reverse of the order used by the soldiers where Attack2 carries the 0.1
            // call.
            soldier.monsterBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.1f);
        }
    }

    public override void Attack2()
    {
        if (soldier.target != null && soldier.monsterBase != null)
        {
            float damage = UnityEngine.Random.Range(soldier.atkMin, soldier.atkMax);
            soldier.monsterBase.iHealth.ApplyDamage(damage);
        }
    }
}
