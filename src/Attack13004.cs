/*
 * Monster with a dash attack driven by DOTween. When isSpecialAtk is set and the soldier or
 * monster target is not a tower, Attack1 tweens this GameObject to the target's position and
 * MakeDamageSkill runs when the tween completes. Otherwise, Attack1 hits once for 1.2 times the
 * rolled damage. Attack2 spreads rolled damage through ApplyDamageToNeighbourOject with 0.2.
 */
using UnityEngine;
using DG.Tweening;

public class Attack13004 : MonsterAttackBase
{
    #region ATTACK
    public override void Attack1()
    {
        if (this.monster.target != null)
        {
            if (this.monster.soldierBase != null || this.monster.monsterBase != null)
            {
                // Only a special attack on a non-tower soldier or monster takes the dash.
                if (this.monster.isSpecialAtk && (this.monster.soldierBase != null && !this.monster.soldierBase.isTower ||
                    this.monster.monsterBase != null && !this.monster.monsterBase.isTower))
                {

                    // The end point is read once, so the dash ends where the target stood when it
                    // began, even if the target moves.
                    Vector3 end = this.monster.target.transform.position;
                    // SetSpeedBased makes 5 a speed in units per second instead of a duration, so
                    // longer dashes take longer.
                    transform.DOMove(end, 5).SetSpeedBased().OnComplete(MakeDamageSkill);
                }
                else
                {
                    //================ Normal attack ===================
                    int damage = Random.Range(this.monster.atkMin, this.monster.atkMax);

                    // A roll of 10 becomes 12.0 against the chosen victim.
                    if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                        this.monster.soldierBase.iHealth.ApplyDamage(damage * 1.2f);
                    else
                    if (this.monster.monsterBase != null)
                        this.monster.monsterBase.iHealth.ApplyDamage(damage * 1.2f);
                }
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

                if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                    this.monster.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.2f);
                else
                if (this.monster.monsterBase != null)
                    this.monster.monsterBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.2f);
            }
        }
    }

    /// <summary>
    /// Runs as the dash's completion callback and checks target again, because it may have been
    /// cleared during the tween. The victim must match the hypnotized flag: the soldier when not
    /// hypnotized, the monster when hypnotized; otherwise the dash deals nothing. The victim is
    /// stunned for 2 and takes double the roll.
    /// </summary>
    void MakeDamageSkill()
    {
        float damage = Random.Range(this.monster.atkMin, this.monster.atkMax);

        if (this.monster.target != null && this.monster.soldierBase != null && !this.monster.isHypnotize)
        {
            this.monster.soldierBase.iEffect.Stun(2.0f);
            this.monster.soldierBase.iHealth.ApplyDamage(damage * 2.0f);
        }
        else
        if (this.monster.target != null && this.monster.monsterBase != null && this.monster.isHypnotize)
        {
            this.monster.monsterBase.iEffect.Stun(2.0f);
            this.monster.monsterBase.iHealth.ApplyDamage(damage * 2.0f);
        }
    }
    #endregion
}
