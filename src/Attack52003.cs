/*
 * Melee attack: one damage roll per call goes straight into the monster's health, and nothing
 * happens without a target and a monsterBase.
 */
using System;
using UnityEngine;

public class Attack52003 : SoldierAttackBase
{
    public Attack52003()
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
