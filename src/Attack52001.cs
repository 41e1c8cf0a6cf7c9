/*
 * Melee attack: if the soldier has a target and a monsterBase, a roll between atkMin and atkMax is
 * applied to the monster's health.
 */
using System;
using UnityEngine;

public class Attack52001 : SoldierAttackBase
{
    public Attack52001()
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
