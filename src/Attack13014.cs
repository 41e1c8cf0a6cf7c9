/*
 * Gives a ranged monster pooled bullets and a defensive self-heal skill. Start pools ten bullets
 * for Attack1. Skill1 doubles armour, stuns the monster itself for three seconds and heals it on a
 * blink timer. When the timer ends it restores the armour and the stand animation.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Attack13014 : MonsterAttackBase
{
    public GameObject bulletPrefab;
    public Transform atk1Pos;

    public override void Start()
    {
        PoolManager.instance.CreatePool(bulletPrefab, 10, monster.selfTransform.parent);
    }

    private void Update()
    {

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
                bullet.isHypnotize = monster.isHypnotize;

                if (!monster.isHypnotize && monster.soldierBase != null)
                {
                    bullet.LinearLaunch(monster.centerPoint, monster.soldierBase.centerPoint, 7f);
                }
                else if (monster.monsterBase != null)
                {
                    bullet.LinearLaunch(monster.centerPoint, monster.monsterBase.centerPoint, 7f);
                }
            }
        }
    }

    public override void Skill1()
    {
        monster.armor *= 2;
        monster.Stun(3);

        // Each tick heals Mathf.Round(atk * 0.3); for atk 25 that is 7.5, which rounds to the even
        // 8. Once currentHp is no longer below hp, a tick sets it back to hp instead.
        StartCoroutine(CoroutineUtils.Blink(3f, 0.3f, delegate(bool bValue)
        {
            if(monster.currentHp < monster.hp) {
                monster.iHealth.AdditionHealth((int)Mathf.Round(monster.atk * 0.3f));
            } else {
                monster.currentHp = monster.hp;
            }
        }, delegate
        {
            // The halving undoes the earlier doubling only if nothing else changes armor during
            // the three seconds.
            monster.armor /= 2;
            monster.animator.SetTrigger("stand");
        }));
    }
}
