/*
 * Melee monster with an occasional area blow and a silencing special attack. Start pools five area
 * effects under the monster's own transform rather than its parent, and it has to run before
 * Attack1. On a normal attack, the RandomUtils.Choose result picks between the area blow and a
 * single rolled hit. With isSpecialAtk set, Attack1 deals a single hit and silences a non-tower
 * soldier for 10.
 */
using UnityEngine;

public class Attack13003 : MonsterAttackBase
{
    public GameObject area_damage;

    public override void Start()
    {
        PoolManager.instance.CreatePool(area_damage, 5, monster.selfTransform);
    }

    #region ATTACK
    public override void Attack1()
    {
        if (this.monster.target != null)
        {
            if (this.monster.soldierBase != null || this.monster.monsterBase != null)
            {
                if (!this.monster.isSpecialAtk)
                {
                    // A result of 0 from RandomUtils.Choose(45, 55) selects the area blow; any
                    // other result takes the single hit below.
                    if (RandomUtils.Choose(45, 55) == 0)
                    {
                        PoolManager.instance.ReuseObject(area_damage, this.monster.target.transform.position, Quaternion.identity);

                        // The effect is placed at the target, but the damage box, 2.2 wide and 1
                        // tall, is centered on the monster itself.
                        RaycastHit2D[] hits = Physics2D.BoxCastAll(this.monster.centerPoint, new Vector2(2.2f, 1), 0, Vector2.zero, (int)this.monster.targetLayerMask);

                        foreach (RaycastHit2D hit in hits)
                        {
                            // The tag follows the hypnotized flag, so a hypnotized monster hurts
                            // Monster-tagged colliders instead of soldiers. Each match takes flat
                            // atk, not a rolled amount.
                            if (hit.collider.CompareTag((this.monster.isHypnotize) ? "Monster" : "Soldier"))
                            {
                                hit.collider.GetComponent<IHealth>().ApplyDamage(this.monster.atk);
                            }
                        }
                    }
                    else
                    {
                        float damage = Random.Range(this.monster.atkMin, this.monster.atkMax);

                        if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                            this.monster.soldierBase.iHealth.ApplyDamage(damage);
                        else
                        if (this.monster.monsterBase != null)
                            this.monster.monsterBase.iHealth.ApplyDamage(damage);
                    }
                }
                else
                {
                    if (this.monster.soldierBase != null || this.monster.monsterBase != null)
                    {
                        float damage = Random.Range(this.monster.atkMin, this.monster.atkMax);

                        if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                            this.monster.soldierBase.iHealth.ApplyDamage(damage);
                        else
                        if (this.monster.monsterBase != null)
                            this.monster.monsterBase.iHealth.ApplyDamage(damage);

                        if (!this.monster.isHypnotize && this.monster.soldierBase != null && !this.monster.soldierBase.isTower)
                            this.monster.soldierBase.iEffect.Silent(10.0f);
                    }
                }
            }
        }
    }
    #endregion
}
