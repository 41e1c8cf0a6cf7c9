/*
 * Melee monster whose Attack1 switches on isSpecialAtk. The normal hit rolls damage and strikes
 * the soldier, or the monster target when hypnotized or when there is no soldier. The special hit
 * also deals rolled damage and then silences a non-tower soldier for 10.
 */
using UnityEngine;

public class Attack13002 : MonsterAttackBase
{
    public override void Attack1()
    {
        if (this.monster.target != null)
        {
            if (this.monster.soldierBase != null || this.monster.monsterBase != null)
            {
                if (!this.monster.isSpecialAtk)
                {
                    float damage = Random.Range(this.monster.atkMin, this.monster.atkMax);

                    if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                        this.monster.soldierBase.iHealth.ApplyDamage(damage);
                    else
                    if (this.monster.monsterBase != null)
                        this.monster.monsterBase.iHealth.ApplyDamage(damage);
                }
                else
                {
                    if (this.monster.soldierBase != null || this.monster.monsterBase != null)
                    {
                        float damage = Random.Range(this.monster.atkMin, this.monster.atkMax);

                        // In this branch the monster target is hit only when the monster is
                        // hypnotized, so a non-hypnotized monster with no soldier deals nothing
                        // here, unlike the normal branch.
                        if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                            this.monster.soldierBase.iHealth.ApplyDamage(damage);
                        else
                        if (this.monster.isHypnotize && this.monster.monsterBase != null)
                            this.monster.monsterBase.iHealth.ApplyDamage(damage);

                        // Silence comes after the damage and only against a soldier that is not a
                        // tower; a hypnotized monster never silences.
                        if (!this.monster.isHypnotize && this.monster.soldierBase != null && !this.monster.soldierBase.isTower)
                            this.monster.soldierBase.iEffect.Silent(10.0f);
                    }
                }
            }
        }
    }
}
