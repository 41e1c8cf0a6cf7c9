/*
 * Ranged boss that pools ten bullets and ten water effects on Start. Attack1 launches a pooled
 * bullet from bullPosition toward the target's centre point. Skill1 places a water effect at the
 * target and applies rolled damage to it at once.
 */
using UnityEngine;

public class Attack20007 : MonsterAttackBase
{
    public GameObject bulletPrefab;
    public Transform bullPosition;

    public GameObject waterPrefab;
    BossController boss;


    public override void Start()
    {
        boss = GetComponent<BossController>();
        PoolManager.instance.CreatePool(bulletPrefab, 10, boss.selfTransform.parent);
        PoolManager.instance.CreatePool(waterPrefab, 10, boss.selfTransform.parent);
    }

    public override void Attack1()
    {
        if (boss.target != null
            && boss.soldierBase != null)
        {
            var bulletObj = PoolManager.instance.ReuseObject(bulletPrefab, bullPosition.position, Quaternion.identity);
            // Damage is set on the bullet before launch, so the launched bullet carries this roll.
            bulletObj.GetComponent<BulletLauncher>().atkDamage = Random.Range(boss.atkMin, boss.atkMax);
            bulletObj.GetComponent<BulletLauncher>().LinearLaunch(boss.soldierBase.centerPoint);
        }
    }

    public override void Skill1()
    {
        if (boss.target != null
            && boss.soldierBase != null)
        {
            // The water effect goes at the target's transform position, not its centre point.
            PoolManager.instance.ReuseObject(waterPrefab, boss.target.transform.position, Quaternion.identity);

            float damage = Random.Range(boss.atkMin, boss.atkMax);
            boss.soldierBase.iHealth.ApplyDamage(damage);
        }
    }

}
