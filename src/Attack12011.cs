/*
 * Ranged monster that shoots pooled bullets and, as a skill, drops a pooled healing area at its
 * own position. Start creates both pools under the monster's parent transform and has to run
 * first. Bullets aim at the soldier when the monster is not hypnotized, and otherwise at the
 * monster target.
 */
using UnityEngine;

public class Attack12011 : MonsterAttackBase
{
    public GameObject bulletPrefab;
    public GameObject areaRecoverHp;

    public override void Start()
    {
        PoolManager.instance.CreatePool(bulletPrefab, 10, monster.selfTransform.parent);
        PoolManager.instance.CreatePool(areaRecoverHp, 5, monster.selfTransform.parent);
    }

    public override void Attack1()
    {
        if (this.monster.target != null)
        {
            if (this.monster.soldierBase != null || this.monster.monsterBase != null)
            {
                GameObject bulletObj = PoolManager.instance.ReuseObject(bulletPrefab, this.monster.centerPoint, Quaternion.identity);
                BulletBase bullet = bulletObj.GetComponent<BulletBase>();
                bullet.damage = Random.Range(this.monster.atkMin, this.monster.atkMax);
                bullet.isHypnotize = this.monster.isHypnotize;

                if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                    bullet.LinearLaunch(this.monster.centerPoint, this.monster.soldierBase.centerPoint, 7);
                else
                if (this.monster.monsterBase != null)
                    bullet.LinearLaunch(this.monster.centerPoint, this.monster.monsterBase.centerPoint, 7);
            }
        }
    }

    public override void Skill1()
    {
        GameObject area = PoolManager.instance.ReuseObject(areaRecoverHp, this.monster.selfTransform.position, Quaternion.identity);
        // The area's hp is half of atk, rounded by Mathf.RoundToInt, which sends halves to the
        // even integer: atk 25 gives 12, and atk 27 gives 14.
        area.GetComponent<AreaRecoverHpEffect>().hp = Mathf.RoundToInt(monster.atk * 0.5f);
        // The area gets the hypnotized flag as it stands at spawn time; this code does not copy
        // later changes.
        area.GetComponent<AreaRecoverHpEffect>().isHypnotize = this.monster.isHypnotize;
    }
}
