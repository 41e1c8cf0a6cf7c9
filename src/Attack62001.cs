/*
 * Gives a soldier a lobbed projectile as Attack1 and a rope skill. Attack1 takes a bullet from the
 * pool, fills it with rolled damage, a small 0.05 splash radius and this soldier, then launches it
 * on a curve at the target's center. Skill1 fastens a pooled rope effect to the target, sizes it
 * to the target's height and starts the target's rope state for four seconds. PVP targets
 * _soldierBase and PVE targets monsterBase.
 */
using UnityEngine;

public class Attack62001 : SoldierAttackBase
{
    public GameObject bullet;
    public GameObject Effect1;
    public Transform posAtk1;
    public override void Start()
    {
        // Bullets are pooled without a parent, unlike the rope effects on the next line.
        PoolManager.instance.CreatePool(bullet, 5);
        PoolManager.instance.CreatePool(Effect1,5 , soldier.selfTransform.parent);
    }
    public override void Attack1()
    {
        if (GameStatic.isPVPMode)
        {
            if (soldier.target != null && soldier._soldierBase != null)
            {
                var go = PoolManager.instance.ReuseObject(bullet, posAtk1.position, Quaternion.identity);
                var bull = go.GetComponent<BulletBase>();
                // The bullet keeps a reference to this soldier, and its id is the same selfID the
                // melee attacks pass to ApplyDamage.
                bull.GetComponent<SoldierBullet>()._soldier = soldier;
                bull.id = (int)soldier.selfID;
                bull.damage = (Random.Range(soldier.atkMin, soldier.atkMax));
                bull.radiusAoe = 0.05f;

                bull.CurveLaunch(posAtk1.position, soldier._soldierBase.centerPoint, 2.5f, 5.0f);
            }
        }
        else
        {
            if (soldier.target != null && soldier.monsterBase != null)
            {
                var go = PoolManager.instance.ReuseObject(bullet, posAtk1.position, Quaternion.identity);
                var bull = go.GetComponent<BulletBase>();
                bull.GetComponent<SoldierBullet>()._soldier = soldier;
                bull.id = (int)soldier.selfID;
                bull.damage = (Random.Range(soldier.atkMin, soldier.atkMax));
                bull.radiusAoe = 0.05f;

                bull.CurveLaunch(posAtk1.position, soldier.monsterBase.centerPoint, 2.5f, 5.0f);
            }
        }

    }

    public override void Skill1()
    {
        if (GameStatic.isPVPMode)
        {
            // A target that already has a rope is skipped, so ropes do not stack or restart.
            if (soldier.target != null && soldier._soldierBase != null && !soldier._soldierBase.iEffect.isRope)
            {
                var effectSkill1 = PoolManager.instance.ReuseObject(Effect1, soldier.target.transform.position, Quaternion.identity);
                // Parenting the effect to the target keeps it on the target as the target moves,
                // and useableHeight scales x and y to the target's size.
                effectSkill1.transform.parent = soldier.target.transform;
                effectSkill1.transform.localScale = new Vector3(soldier._soldierBase.useableHeight, soldier._soldierBase.useableHeight, 1);
                // Example: atkMax 90 passes 30 as the second argument, along with the 4-second
                // duration and the effect prefab.
                soldier._soldierBase.iEffect.Rope(4f, soldier.atkMax / 3, Effect1);
            }
        }
        else
        {
            if(soldier.target != null && soldier.monsterBase != null && !soldier.monsterBase.iEffect.isRope)
            {
                var effectSkill1 = PoolManager.instance.ReuseObject(Effect1, soldier.target.transform.position, Quaternion.identity);
                effectSkill1.transform.parent = soldier.target.transform;
                effectSkill1.transform.localScale = new Vector3(soldier.monsterBase.useableHeight, soldier.monsterBase.useableHeight, 1);
                soldier.monsterBase.iEffect.Rope(4f, soldier.atkMax / 3, Effect1);
            }
        }

    }
}
