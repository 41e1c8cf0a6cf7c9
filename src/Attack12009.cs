/*
 * Melee monster attacks that may weaken the victim before hitting it. Each attack first rolls a 30
 * percent chance to place an armor-breaking effect at the target's position and to slow and
 * armor-break the victim, and then deals rolled damage. Attack1 deals that damage to one victim
 * scaled by 1.4, while Attack2 passes it unscaled to ApplyDamageToNeighbourOject with 0.25. The
 * victim is the soldier when the monster is not hypnotized, otherwise the monster target.
 */
using UnityEngine;

public class Attack12009 : MonsterAttackBase
{
    public override void Attack1()
    {
        if (this.monster.target != null)
        {
            if (this.monster.soldierBase != null || this.monster.monsterBase != null)
            {
                // The side that takes the debuff below must not be a tower.
                if (!this.monster.isHypnotize && this.monster.soldierBase != null ? !this.monster.soldierBase.isTower : this.monster.monsterBase != null && !this.monster.monsterBase.isTower)
                    if (Random.value < 0.3f)
                    {
                        // Random.value lies between 0 and 1, so this branch runs on about three
                        // rolls in ten, and only against a victim that is not a tower.
                        this.monster.gameManager.addArmorBreakingEffect(this.monster.target.transform.position);

                        // The debuff goes to the same victim the damage below picks, and it is
                        // applied before that damage.
                        if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                        {
                            this.monster.soldierBase.iEffect.Slow();
                            this.monster.soldierBase.iEffect.ArmorBreaking(7.0f);
                        }
                        else
                        if (this.monster.monsterBase != null)
                        {
                            this.monster.monsterBase.iEffect.Slow();
                            this.monster.monsterBase.iEffect.ArmorBreaking(7.0f);
                        }
                    }

                // Damage is rolled whether or not the debuff landed; a roll of 10 makes the victim
                // take 14.0, since the product is a float.
                int damage = Random.Range(this.monster.atkMin, this.monster.atkMax);

                if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                    this.monster.soldierBase.iHealth.ApplyDamage(damage * 1.4f);
                else
                if (this.monster.monsterBase != null)
                    this.monster.monsterBase.iHealth.ApplyDamage(damage * 1.4f);
            }
        }
    }

    /// <summary>
    /// This uses the same debuff roll as Attack1; only the damage step differs.
    /// </summary>
    public override void Attack2()
    {
        if (this.monster.target != null)
        {
            if (this.monster.soldierBase != null || this.monster.monsterBase != null)
            {
                if (!this.monster.isHypnotize && this.monster.soldierBase != null ? !this.monster.soldierBase.isTower : this.monster.monsterBase != null && !this.monster.monsterBase.isTower)
                    if (Random.value < 0.3f)
                    {
                        this.monster.gameManager.addArmorBreakingEffect(this.monster.target.transform.position);

                        if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                        {
                            this.monster.soldierBase.iEffect.Slow();
                            this.monster.soldierBase.iEffect.ArmorBreaking(7.0f);
                        }
                        else
                        if (this.monster.monsterBase != null)
                        {
                            this.monster.monsterBase.iEffect.Slow();
                            this.monster.monsterBase.iEffect.ArmorBreaking(7.0f);
                        }
                    }

                // Unlike Attack1, the damage is not multiplied; it goes with 0.25 to
                // ApplyDamageToNeighbourOject, which decides how both values are used.
                int damage = Random.Range(this.monster.atkMin, this.monster.atkMax);

                if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                    this.monster.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.25f);
                else
                if (this.monster.monsterBase != null)
                    this.monster.monsterBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.25f);
            }
        }
    }
}
