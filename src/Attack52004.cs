/*
 * Soldier with a melee Attack1 and a thrown Attack2. Attack1 applies a damage roll to the
 * monster's health at once. Attack2 takes a shuriken from the pool that Start created and sends it
 * in a straight line from bulletStartPos toward the monster's centre, carrying its own damage
 * roll.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class Attack52004 : SoldierAttackBase
{
    [SerializeField] public GameObject shurikenBullet;
    [SerializeField] public Transform bulletStartPos;

    public override void Start()
    {
        PoolManager.instance.CreatePool(shurikenBullet, 10, soldier.selfTransform.parent);
    }

    public override void Attack1()
    {
        if (soldier.target != null && soldier.monsterBase != null)
        {
            float damage = UnityEngine.Random.Range(soldier.atkMin, soldier.atkMax);
            soldier.monsterBase.iHealth.ApplyDamage(damage);
        }

    }

    public override void Attack2()
    {
        if (soldier.target != null && soldier.monsterBase != null)
        {
            // bulletStartPos must be assigned in the inspector, because its position is both the
            // spawn point and the launch origin.
            GameObject go = PoolManager.instance.ReuseObject(shurikenBullet, bulletStartPos.position, Quaternion.identity);
            BulletBase bull = go.GetComponent<BulletBase>();
            bull.damage = UnityEngine.Random.Range(soldier.atkMin, soldier.atkMax);
            bull.radiusAoe = 0.01f;
            // Straight launch with 7 as the last argument. radiusAoe is set to 0.01 just before
            // it.
            bull.LinearLaunch(bulletStartPos.position, soldier.monsterBase.centerPoint, 7);
        }
    }
}
