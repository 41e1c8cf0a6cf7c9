/*
 * Two-mode soldier. Attack1 deals a damage roll straight to the monster's health. Attack2 spawns a
 * pooled arrow at bulletStartPos and arcs it to the monster. Both modes need a target and a
 * monsterBase, and the pool must exist from Start.
 */
using System;
using UnityEngine;

public class Attack52007 : SoldierAttackBase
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
            // The arrow carries its own damage roll and radiusAoe 0.01. It curves from the
            // soldier's centre with speed 2.5 and gravity 5.
            GameObject go = PoolManager.instance.ReuseObject(arrowBullet, bulletStartPos.position, Quaternion.identity);
            BulletBase bull = go.GetComponent<BulletBase>();
            bull.damage = UnityEngine.Random.Range(soldier.atkMin, soldier.atkMax);
            bull.radiusAoe = 0.01f;
            bull.CurveLaunch(soldier.centerPoint, soldier.monsterBase.centerPoint, 2.5f, 5f);
        }
    }
}
