/*
 * Attack1 hits the monster's health directly with a damage roll. Attack2 launches a pooled arrow
 * on an arc from the soldier toward the monster. Start creates the pool under the soldier's parent
 * transform, and the arrow spawns at bulletStartPos.
 */
using System;
using UnityEngine;

public class Attack52008 : SoldierAttackBase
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
            // The prefab needs a BulletBase component. The arc uses speed 2.5 and gravity 5, from
            // the soldier's centre point.
            GameObject go = PoolManager.instance.ReuseObject(arrowBullet, bulletStartPos.position, Quaternion.identity);
            BulletBase bull = go.GetComponent<BulletBase>();
            bull.damage = UnityEngine.Random.Range(soldier.atkMin, soldier.atkMax);
            bull.radiusAoe = 0.01f;
            bull.CurveLaunch(soldier.centerPoint, soldier.monsterBase.centerPoint, 2.5f, 5f);
        }
    }
}
