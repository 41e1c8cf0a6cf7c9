/*
 * Melee attack that rolls integer damage and applies it straight to the health of the soldier's
 * _soldierBase.
 */
using UnityEngine;

public class Attack50001Arena : SoldierAttackBase
{
    public Attack50001Arena()
    {

    }

    public override void Attack1()
    {
        if (soldier.target != null && soldier._soldierBase != null)
        {
            // The roll is stored in an int, so the integer Range is used and its max is excluded:
            // atkMin 10 and atkMax 15 give 10 to 14.
            int damage = Random.Range(soldier.atkMin, soldier.atkMax);
            soldier._soldierBase.iHealth.ApplyDamage(damage);
        }
    }
}
