/*
 * Drives a shuriken soldier: Attack1 throws a pooled shuriken at the target, Attack2 hits the
 * target and its close neighbours, and Skill1 jumps onto the target for a triple-damage strike
 * that can turn into a finishing blow. In PVE the target is soldier.monsterBase and in PVP it is
 * soldier._soldierBase. Skill1 moves the soldier onto the target after storing where it stood in
 * savePosition. AnimationEnd, run from an animation event, moves it back, so the two calls work as
 * a pair.
 */
using UnityEngine;
using DG.Tweening;

public class Attack61003 : SoldierAttackBase
{
    public GameObject shurikenBullet;
    public Transform bullStartPos;
    /// <summary>
    /// Where the soldier stood before Skill1 teleported it; only AnimationEnd reads it.
    /// </summary>
    Vector3 savePosition;


    public override void Start()
    {
        PoolManager.instance.CreatePool(shurikenBullet ,10 , soldier.selfTransform.parent);
    }
    
    public override void Attack1()
    {
        // The shot is fired only when the enemy reference that matches the current mode exists.
        if (soldier.monsterBase != null && !GameStatic.isPVPMode || soldier._soldierBase != null && GameStatic.isPVPMode)
        {
            // reuse object
            var go = PoolManager.instance.ReuseObject(shurikenBullet, bullStartPos.position, Quaternion.identity);
            var bull = go.GetComponent<BulletBase>();
            bull.GetComponent<SoldierBullet>()._soldier = soldier;
            // selt setting
            bull.id = (int)soldier.selfID;
            // Damage is rolled now and carried by the shuriken rather than applied here.
            bull.damage = (Random.Range(soldier.atkMin, soldier.atkMax));
            bull.radiusAoe = 0.01f;
            if (!GameStatic.isPVPMode)
            {
                bull.LinearLaunch(bullStartPos.position, soldier.monsterBase.centerPoint, 7f);
            }
            else
            {
                bull.LinearLaunch(bullStartPos.position, soldier._soldierBase.centerPoint, 7f);
            }
        }
    }

    public override void Attack2()
    {
        
            // do dmg
        if (soldier.monsterBase != null && !GameStatic.isPVPMode || soldier._soldierBase != null && GameStatic.isPVPMode)
        {

            var damage = (Random.Range(soldier.atkMin, soldier.atkMax));
            if (!GameStatic.isPVPMode)
            {
                // making dmg all
                soldier.monsterBase.iHealth.ApplyDamageToNeighbourOject((int)soldier.selfID, damage, 0.1f);
            }
            else
            {
                soldier._soldierBase.iHealth.ApplyDamageToNeighbourOject((int)soldier.selfID, damage, 0.1f);
            }

        }
    }

    public override void Skill1()
    {
        // Saved before the teleport below so that AnimationEnd can return the soldier to this
        // spot.
        savePosition = soldier.selfTransform.position;
        // In PVE, towers are excluded, so Skill1 does nothing against one; in PVP any soldier
        // target qualifies.
        if (soldier.monsterBase != null && !GameStatic.isPVPMode && !soldier.monsterBase.isTower || soldier._soldierBase != null && GameStatic.isPVPMode)
        {
            // Example: a roll of 14 becomes 42 before armor.
            var damage = (Random.Range(soldier.atkMin, soldier.atkMax)) * 3;
            if (!GameStatic.isPVPMode)
            {
                if (soldier.monsterBase != null)
                {
                    soldier.selfTransform.position = soldier.monsterBase.transform.position;
                    // 15 percent dmg crit
                    if (Random.Range(0, 100) >= 15 || soldier.monsterBase.isBoss)
                    {
                        soldier.monsterBase.iHealth.ApplyDamageToNeighbourOject((int)soldier.selfID, damage, 0.30f);
                    }
                    else
                    {
                        soldier.monsterBase.iHealth.ApplyDamageToNeighbourOject((int)soldier.selfID, damage, 0.20f);
                        if (soldier.monsterBase != null && soldier.monsterBase.iHealth!= null)
                        {
                            // A flat 1000000 damage hit follows the smaller 0.20 splash.
                            soldier.monsterBase.iHealth.ApplyDamage((int)soldier.selfID, 1000000f);
                        }

                    }
                    
                }

            }
            else
            {
                if (soldier._soldierBase != null)
                {
                    
                        soldier.selfTransform.position = soldier._soldierBase.transform.position;
                    // 15 percent dmg crit
                    if (Random.Range(0, 100) >= 15)
                    {
                        soldier._soldierBase.iHealth.ApplyDamageToNeighbourOject((int)soldier.selfID, damage, 0.30f);
                    }
                    else
                    {
                       
                        soldier._soldierBase.iHealth.ApplyDamageToNeighbourOject((int)soldier.selfID, damage, 0.20f);
                        if (soldier._soldierBase != null && soldier._soldierBase.iHealth != null)
                        {
                            soldier._soldierBase.iHealth.ApplyDamage((int)soldier.selfID, 1000000f);
                        }

                    }
                }


            }

        }

    }

    // animation end event run index
    public void AnimationEnd()
    {
        // Undoes the teleport from Skill1. If Skill1 was never called, savePosition still holds
        // its default Vector3.zero.
        soldier.selfTransform.position = savePosition;

    }

}
