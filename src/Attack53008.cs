/*
 * Melee Attack1 applies damage directly to the monster's health. Attack2 fires a pooled bullet in
 * a straight line from bullPosition to the monster's centre point. Start creates the pool using
 * soldier, which the base class's Awake sets.
 */
using UnityEngine;

public class Attack53008 : SoldierAttackBase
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
            soldier.monsterBase.iHealth.ApplyDamage(damage);
        }
    }

    public override void Attack2()
    {
        if (soldier.target != null && soldier.monsterBase != null)
        {

            // The bullet spawns at bullPosition, rolls its own damage, and flies straight with
            // radiusAoe 0.01 and 7 as the last argument.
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
