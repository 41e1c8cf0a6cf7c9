/*
 * Gives a spear soldier a single-target Attack1, a thrown spear as Attack2 and a hypnotize skill.
 * Attack2 takes a spear from the pool, loads it with rolled damage, a 0.01 splash radius and this
 * soldier's id, and curves it at the target's center. Skill1 attaches a pooled effect to the
 * target, calls Hypnotize on it and makes this soldier search for a new target. PVP uses
 * soldier._soldierBase and PVE uses soldier.monsterBase.
 */
using UnityEngine;

public class Attack62002 : SoldierAttackBase
{
    public GameObject spearBullet;
    public Transform bulletStartPos;
    public GameObject Effect1;


    public override void Start()
    {
        // Both pools hold ten objects under the soldier's parent transform.
        PoolManager.instance.CreatePool(spearBullet, 10, soldier.selfTransform.parent);
        PoolManager.instance.CreatePool(Effect1, 10, soldier.selfTransform.parent);
    }

    public override void Attack1()
    {
        if (GameStatic.isPVPMode)
        {
            if (soldier.target != null && soldier._soldierBase != null )
            {
                var damage = (Random.Range(soldier.atkMin, soldier.atkMax));
                soldier._soldierBase.iHealth.ApplyDamage((int)soldier.selfID, damage);
            }
        }
        else
        {
            if (soldier.target != null && soldier.monsterBase != null)
            {
                var damage = (Random.Range(soldier.atkMin, soldier.atkMax));
                soldier.monsterBase.iHealth.ApplyDamage((int)soldier.selfID, damage);
            }
        }
    }

    public override void Attack2()
    {
        if (GameStatic.isPVPMode)
        {
            if (soldier.target != null && soldier._soldierBase != null)
            {
               // reuse object
                var go = PoolManager.instance.ReuseObject(spearBullet, bulletStartPos.position, Quaternion.identity);
                var bull = go.GetComponent<BulletBase>();
                bull.GetComponent<SoldierBullet>()._soldier = soldier;
                // set special
                bull.id = (int)soldier.selfID;
                // Damage is rolled at throw time and travels with the spear.
                bull.damage = (Random.Range(soldier.atkMin, soldier.atkMax));
                bull.radiusAoe = 0.01f;
                bull.CurveLaunch(bulletStartPos.position, soldier._soldierBase.centerPoint, 2.5f, 5.0f);
            }
        }
        else
        {
            if (soldier.target != null && soldier.monsterBase != null)
            {
                    // reuse object
                var go = PoolManager.instance.ReuseObject(spearBullet, bulletStartPos.position, Quaternion.identity);
                var bull = go.GetComponent<BulletBase>();
                // set special
                bull.id = (int)soldier.selfID;
                bull.damage = (Random.Range(soldier.atkMin, soldier.atkMax));
                bull.radiusAoe = 0.01f;

                // Aimed at the target's center point, the same point used in the PVP branch.
                bull.CurveLaunch(bulletStartPos.position, soldier.monsterBase.centerPoint, 2.5f, 5.0f);
            }
        }

    }

    // hypnotize the monsterbase
    public override void Skill1()
    {

        if (soldier.target != null)
        {
            if (GameStatic.isPVPMode)
            {
                // Player soldiers in PVP cannot be hypnotized, and a target that is already
                // hypnotized is skipped, so casting again on it does nothing.
                if (!soldier._soldierBase.isPlayer && !soldier._soldierBase.isHypnotize)
                {
                    var effectSkill1 = PoolManager.instance.ReuseObject(Effect1, soldier.target.transform.position, Quaternion.identity);
                    effectSkill1.transform.parent = soldier.target.transform;
                    // The effect is scaled in x and y by the target's useableHeight.
                    effectSkill1.transform.localScale = new Vector3(soldier._soldierBase.useableHeight, soldier._soldierBase.useableHeight, 1);
                    
                    soldier._soldierBase.Hypnotize();
                    // Called after Hypnotize, so the search runs with the target already
                    // hypnotized.
                    soldier.FindNewTarget();
                }
            }
            else
            {
                // In PVE, bosses are exempt, along with targets that are already hypnotized.
                if (!soldier.monsterBase.isBoss && !soldier.monsterBase.isHypnotize)
                {
                    var effectSkill1 = PoolManager.instance.ReuseObject(Effect1, soldier.target.transform.position, Quaternion.identity);
                    effectSkill1.transform.parent = soldier.target.transform;
                    effectSkill1.transform.localScale = new Vector3(soldier.monsterBase.useableHeight, soldier.monsterBase.useableHeight, 1);
                    
                    soldier.monsterBase.Hypnotize();
                    soldier.FindNewTarget();
                }
            }
        }
    }
}
