/*
 * Ranged soldier with two attacks. Attack1 fires a pooled arrow on an arc toward the monster's
 * centre point, and Attack2 applies a damage roll directly to the monster's health. Start sets up
 * the arrow pool that Attack1 draws from, and reads soldier, which SoldierAttackBase.Awake sets
 * before Unity calls Start.
 */
using System;
using UnityEngine;

public class Attack51005 : SoldierAttackBase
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
            // The prefab must have a BulletBase component, because the result of GetComponent is
            // used without a null check.
            GameObject go = PoolManager.instance.ReuseObject(arrowBullet, soldier.centerPoint, Quaternion.identity);
            BulletBase bull = go.GetComponent<BulletBase>();
            bull.damage = UnityEngine.Random.Range(soldier.atkMin, soldier.atkMax);
            bull.radiusAoe = 0.02f;
            // Passes 2.5 as the speed and 5 as the gravity of the arc.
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
