/*
 * Bomb thrower in which Attack1 sends a pooled bomb in a straight line to the monster's centre
 * point and Attack2 deals a damage roll to the monster directly. Start builds the bomb pool from
 * the prefab, under the soldier's parent transform.
 */
using System;
using UnityEngine;

public class Attack51007 : SoldierAttackBase
{
    [SerializeField] public GameObject bombBullet;

    public override void Start()
    {
        PoolManager.instance.CreatePool(bombBullet, 10, soldier.selfTransform.parent);
    }

    public override void Attack1()
    {
        if (soldier.target != null && soldier.monsterBase != null)
        {
            GameObject go = PoolManager.instance.ReuseObject(bombBullet, soldier.centerPoint, Quaternion.identity);
            BulletBase bull = go.GetComponent<BulletBase>();
            // The damage is rolled when the bomb is fired and carried on the bullet.
            bull.damage = UnityEngine.Random.Range(soldier.atkMin, soldier.atkMax);
            bull.radiusAoe = 0.02f;
            // Straight flight from the soldier's centre, with 8 as the last argument.
            bull.LinearLaunch(soldier.centerPoint, soldier.monsterBase.centerPoint, 8f);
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
