/*
 * Gives a ranged attack to a monster that fires pooled bullets in a straight line at its soldier
 * target or, when hypnotized, at its monster target. Start builds a pool of five under the
 * monster's parent, and Attack1 then draws from that pool.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Attack13009 : MonsterAttackBase
{
    public GameObject bulletPrefab;
    public Transform atk1Pos;

    public override void Start()
    {
        PoolManager.instance.CreatePool(bulletPrefab, 5, monster.selfTransform.parent);
    }

    public override void Attack1()
    {
        if (monster.target != null)
        {
            if (monster.soldierBase != null || monster.monsterBase != null)
            {
                var bulletObj = PoolManager.instance.ReuseObject(bulletPrefab, monster.centerPoint, Quaternion.identity);
                var bullet = bulletObj.GetComponent<BulletBase>();
                bullet.damage = UnityEngine.Random.Range(monster.atkMin, monster.atkMax);
                // The bullet takes the monster's hypnotize flag as it is at launch; a later change
                // on the monster does not reach it.
                bullet.isHypnotize = monster.isHypnotize;

                // Values 0..19 of 0..99, one roll in five, mark the bullet to slow, but only when
                // the chosen target is not a tower.
                if(UnityEngine.Random.Range(0,100) < 20) {
                    if(!monster.isHypnotize && monster.soldierBase != null && !monster.soldierBase.isTower) {
                        bullet.GetComponent<MonsterBullet>().timeSlow = true;
                    } else if(monster.monsterBase != null && !monster.monsterBase.isTower) {
                        bullet.GetComponent<MonsterBullet>().timeSlow = true;
                    }
                }

                if (!monster.isHypnotize && monster.soldierBase != null)
                {
                    // The bullet starts at the monster's centre and heads to the target's centre,
                    // with 7f passed as the last argument.
                    bullet.LinearLaunch(monster.centerPoint, monster.soldierBase.centerPoint, 7f);
                }
                else if (monster.monsterBase != null)
                {
                    bullet.LinearLaunch(monster.centerPoint, monster.monsterBase.centerPoint, 7f);
                }
            }
        }
    }
}
