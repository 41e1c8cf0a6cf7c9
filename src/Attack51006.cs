/*
 * Ranged soldier in which Attack1 lobs a pooled arrow toward the monster and Attack2 hits the
 * monster's health directly. Start must create the arrow pool before Attack1 can reuse from it.
 * Both attacks do nothing unless the soldier has both a target and a monsterBase.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class Attack51006 : SoldierAttackBase
{
    [SerializeField] public GameObject arrowBullet;

    public override void Start()
    {
        PoolManager.instance.CreatePool(arrowBullet, 10, soldier.selfTransform.parent);
    }

    public override void Attack1()
    {
        if (soldier.target != null && soldier.monsterBase != null)
        {
            // Takes an arrow from the pool at the soldier's centre. The arrow is then given its
            // own damage roll and launched on an arc with speed 2.5 and gravity 5.
            GameObject go = PoolManager.instance.ReuseObject(arrowBullet, soldier.centerPoint, Quaternion.identity);
            BulletBase bull = go.GetComponent<BulletBase>();
            bull.damage = UnityEngine.Random.Range(soldier.atkMin, soldier.atkMax);
            bull.radiusAoe = 0.02f;
            bull.CurveLaunch(soldier.centerPoint, soldier.monsterBase.centerPoint, 2.5f, 5f);
        }

    }

    public override void Attack2()
    {
        if (soldier.target != null && soldier.monsterBase != null)
        {
            float damage = UnityEngine.Random.Range(soldier.atkMin, soldier.atkMax);
            soldier.monsterBase.iHealth.ApplyDamage(damage);
        }
    }
}
