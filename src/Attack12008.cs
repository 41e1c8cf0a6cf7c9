using UnityEngine;

/// <summary>
/// Melee attacker with a single-target hit and a hit that also spreads to neighbours.
/// </summary>
public class Attack12008 : MonsterAttackBase
{
    public override void Attack1()
    {
        if (this.monster.target != null)
        {
            if (this.monster.soldierBase != null || this.monster.monsterBase != null)
            {
                // Integer Random.Range never returns atkMax itself.
                int dmg = Random.Range(this.monster.atkMin, this.monster.atkMax);

                if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                    this.monster.soldierBase.iHealth.ApplyDamage(dmg);
                else
                if (this.monster.monsterBase != null)
                    this.monster.monsterBase.iHealth.ApplyDamage(dmg);
            }
        }
    }

    public override void Attack2()
    {
        if (this.monster.target != null)
        {
            if (this.monster.soldierBase != null || this.monster.monsterBase != null)
            {
                int dmg = Random.Range(this.monster.atkMin, this.monster.atkMax);

                // The 0.3f is passed to ApplyDamageToNeighbourOject together with dmg; how it is
                // used is decided by that method.
                if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                    this.monster.soldierBase.iHealth.ApplyDamageToNeighbourOject(dmg, 0.3f);
                else
                if (this.monster.monsterBase != null)
                    this.monster.monsterBase.iHealth.ApplyDamageToNeighbourOject(dmg, 0.3f);
            }
        }
    }
}
