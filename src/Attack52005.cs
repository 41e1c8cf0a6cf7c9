/*
 * Soldier with melee and ranged attacks. Attack1 applies a damage roll to the monster's health
 * directly. Attack2 reuses an arrow from the pool made in Start, places it at bulletStartPos,
 * gives it its own roll, and launches it on an arc toward the monster's centre.
 */
using System;
using UnityEngine;

public class Attack52005 : SoldierAttackBase
{
    [SerializeField] public GameObject arrowBullet;
    [SerializeField] public Transform bulletStartPos;

    public override void Start()
    {
        PoolManager.instance.CreatePool(arrowBullet, 10, soldier.selfTransform.parent);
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
            // The arrow appears at bulletStartPos, while the arc passed below starts from
            // soldier.centerPoint.
            GameObject go = PoolManager.instance.ReuseObject(arrowBullet, bulletStartPos.position, Quaternion.identity);
            BulletBase bull = go.GetComponent<BulletBase>();
            bull.damage = UnityEngine.Random.Range(soldier.atkMin, soldier.atkMax);
            bull.radiusAoe = 0.01f;
            // Arc with speed 2.5 and gravity 5.
            bull.CurveLaunch(soldier.centerPoint, soldier.monsterBase.centerPoint, 2.5f, 5f);
        }
    }
}
