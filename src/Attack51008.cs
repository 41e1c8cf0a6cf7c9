/*
 * Single-attack bomb thrower: Attack1 spawns a pooled bomb at bulletStartPos and sends it on an
 * arc to the monster. Start creates the pool it reuses from.
 */
using System;
using UnityEngine;

public class Attack51008 : SoldierAttackBase
{
    [SerializeField] public GameObject bombBullet;
    [SerializeField] public Transform bulletStartPos;
    public override void Start()
    {
        PoolManager.instance.CreatePool(bombBullet, 10, soldier.selfTransform.parent);
    }

    public override void Attack1()
    {
        if (soldier.target != null && soldier.monsterBase != null)
        {
            GameObject go = PoolManager.instance.ReuseObject(bombBullet, bulletStartPos.position, Quaternion.identity);
            BulletBase bull = go.GetComponent<BulletBase>();
            bull.damage = UnityEngine.Random.Range(soldier.atkMin, soldier.atkMax);
            // radiusAoe is 0.05, larger than the 0.02 used by the other launchers.
            bull.radiusAoe = 0.05f;
            // Arc with speed 2.5 and gravity 7.5, traced from the soldier's centre point.
            bull.CurveLaunch(soldier.centerPoint, soldier.monsterBase.centerPoint, 2.5f, 7.5f);
        }
    }
}
