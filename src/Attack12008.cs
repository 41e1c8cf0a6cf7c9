/*
 * Melee monster attacks. Attack1 hits the current target once, and Attack2 hits it through
 * ApplyDamageToNeighbourOject. Both roll damage from atkMin up to atkMax and pick the victim the
 * same way: the soldier when the monster is not hypnotized, otherwise the monster target.
 */
using UnityEngine;

public class Attack12008 : MonsterAttackBase
{
    public override void Attack1()
    {
        if (this.monster.target != null)
        {
            if (this.monster.soldierBase != null || this.monster.monsterBase != null)
            {
                // Random.Range with int bounds never returns atkMax itself, so 10 and 15 give 10
                // to 14.
                int damage = Random.Range(this.monster.atkMin, this.monster.atkMax);

                // If the monster is not hypnotized but has no soldier, this falls through to the
                // monster target; if both are null, nothing is hit.
                if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                    this.monster.soldierBase.iHealth.ApplyDamage(damage);
                else
                if (this.monster.monsterBase != null)
                    this.monster.monsterBase.iHealth.ApplyDamage(damage);
            }
        }
    }

    public override void Attack2()
    {
        if (this.monster.target != null)
        {
            if (this.monster.soldierBase != null || this.monster.monsterBase != null)
            {
                int damage = Random.Range(this.monster.atkMin, this.monster.atkMax);

                // The 0.3f is passed to ApplyDamageToNeighbourOject together with damage; how it is
                // used is decided by that method.
                if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                    this.monster.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.3f);
                else
                if (this.monster.monsterBase != null)
                    this.monster.monsterBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.3f);
            }
        }
    }
}
