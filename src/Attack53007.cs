/*
 * Soldier whose Attack1 sends a damage roll through ApplyDamageToNeighbourOject with 0.1. Its
 * Attack2 fires a pooled bullet in a straight line from bullPosition toward the monster's centre.
 * Start must have created the bullet pool before Attack2 runs.
 */
using UnityEngine;

public class Attack53007 : SoldierAttackBase
{
    [SerializeField] public GameObject bulletPrefab;
    [SerializeField] public Transform bullPosition;

    public override void Start()
    {
        PoolManager.instance.CreatePool(bulletPrefab, 10, soldier.selfTransform.parent);
    }

    public override void Attack1()
    {
        if (soldier.target != null && soldier.monsterBase != null)
        {
            float damage = UnityEngine.Random.Range(soldier.atkMin, soldier.atkMax);
            // Uses ApplyDamageToNeighbourOject with 0.1 rather than ApplyDamage.
            soldier.monsterBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.1f);
        }
    }

    public override void Attack2()
    {
        if (soldier.target != null && soldier.monsterBase != null)
        {

            // Reuses a pooled bullet at bullPosition. The bullet then carries its own roll and
            // radiusAoe 0.01, and flies straight with 7 as the last argument.
            GameObject go = PoolManager.instance.ReuseObject(bulletPrefab, bullPosition.position, Quaternion.identity);
            BulletBase bull = go.GetComponent<BulletBase>();
            bull.damage = UnityEngine.Random.Range(soldier.atkMin, soldier.atkMax);
            bull.radiusAoe = 0.01f;
            bull.LinearLaunch(bullPosition.position, soldier.monsterBase.centerPoint, 7);
        }
    }


    public override void Skill1()
    {
        if (soldier.target != null)
        {
            
        }
    }
}
