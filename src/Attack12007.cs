/*
 * Ranged monster attack that fires pooled bullets at its current target and, as a skill, spawns a
 * pooled effect. Start builds both pools under the monster's parent transform, so it has to run
 * before Attack1 or Skill1 take objects from them.
 */
using UnityEngine;

public class Attack12007 : MonsterAttackBase
{
    public GameObject PostDmgEffect;
    public GameObject bulletPrefab;

    public override void Start()
    {
        PoolManager.instance.CreatePool(bulletPrefab, 10, monster.selfTransform.parent);
        PoolManager.instance.CreatePool(PostDmgEffect, 5, monster.selfTransform.parent);
    }

    public override void Attack1()
    {
        if (this.monster.target != null)
        {
            if (this.monster.soldierBase != null || this.monster.monsterBase != null)
            {
                GameObject bulletObj = PoolManager.instance.ReuseObject(bulletPrefab, this.monster.centerPoint, Quaternion.identity);
                BulletBase bullet = bulletObj.GetComponent<BulletBase>();
                // With int bounds Random.Range never returns the maximum, so atkMin 10 and atkMax
                // 15 give 10 to 14.
                bullet.damage = Random.Range(this.monster.atkMin, this.monster.atkMax);
                bullet.isHypnotize = this.monster.isHypnotize;

                // The soldier is aimed at only when the monster is not hypnotized; otherwise, or
                // when there is no soldier, the bullet goes to the monster target if there is one.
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
        // Only an effect is spawned at the monster's position; this skill deals no damage.
        PoolManager.instance.ReuseObject(PostDmgEffect, this.monster.selfTransform.position, Quaternion.identity);
        return;
    }
}
