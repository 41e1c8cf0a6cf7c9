/*
 * Melee monster attack that rolls damage from atkMin up to atkMax and, on each Attack1 call,
 * applies it to the soldier when not hypnotized and otherwise to the monster target.
 */
using UnityEngine;

public class Attack13001 : MonsterAttackBase
{
    public override void Attack1()
    {
        if (this.monster.target != null)
        {
            if (this.monster.soldierBase != null || this.monster.monsterBase != null)
            {

                float damage = Random.Range(this.monster.atkMin, this.monster.atkMax);

                if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                    this.monster.soldierBase.iHealth.ApplyDamage(damage);
                else
                if (this.monster.monsterBase != null)
                    this.monster.monsterBase.iHealth.ApplyDamage(damage);
            }
        }
    }
}
