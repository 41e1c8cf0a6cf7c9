/*
 * Melee attack that applies one damage roll directly to the monster's health, but only if both
 * target and monsterBase are set.
 */
using System;
using UnityEngine;

public class Attack52002 : SoldierAttackBase
{
    public Attack52002()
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
}
