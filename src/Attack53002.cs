/*
 * Melee soldier with two strikes that share the same damage roll: Attack1 calls ApplyDamage on the
 * monster's health, and Attack2 calls ApplyDamageToNeighbourOject with the roll and 0.1.
 */
using System;
using UnityEngine;

public class Attack53002 : SoldierAttackBase
{
    public Attack53002()
    {
    }

    public override void Attack1()
    {
        if (soldier.target != null && soldier.monsterBase != null)
        {
            float damage = UnityEngine.Random.Range(soldier.atkMin, soldier.atkMax);
            soldier.monsterBase.iHealth.ApplyDamage(damage);
        }
    }

    public override void Attack2()
    {
        if (soldier.target != null && soldier.monsterBase != null)
        {
            float damage = UnityEngine.Random.Range(soldier.atkMin, soldier.atkMax);
            // Same roll as Attack1, but routed through ApplyDamageToNeighbourOject with 0.1.
            soldier.monsterBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.1f);
        }
    }
}
