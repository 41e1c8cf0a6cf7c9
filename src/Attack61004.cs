/*
 * Gives a soldier a single-target Attack1, a splash Attack2 and a charge skill. Skill1 tweens this
 * object toward the target's position with DOTween, and when the move completes, MakeDamageSkill
 * deals triple damage. Each attack needs both soldier.target and the enemy reference for the
 * current mode: _soldierBase in PVP, monsterBase in PVE.
 */
using UnityEngine;
using DG.Tweening;

public class Attack61004 : SoldierAttackBase
{
    Vector3 savePosition;
    public override void Attack1()
    {
        
        var damage = (Random.Range(soldier.atkMin, soldier.atkMax));
        // making dmg all
        if (GameStatic.isPVPMode)
        {
            if (soldier.target != null && soldier._soldierBase != null)
            {
                soldier._soldierBase.iHealth.ApplyDamage((int)soldier.selfID, damage);
            }
        }
        else
        {
            if (soldier.target != null && soldier.monsterBase != null)
            {
                soldier.monsterBase.iHealth.ApplyDamage((int)soldier.selfID, damage);
            }
        }


    }

    public override void Attack2()
    {
        
        var damage = (Random.Range(soldier.atkMin, soldier.atkMax)) ;
        // making dmg all
        if (GameStatic.isPVPMode)
        {
            if (soldier.target != null && soldier._soldierBase != null)
            {
                // Splash of radius 0.1 around the target.
                soldier._soldierBase.iHealth.ApplyDamageToNeighbourOject((int)soldier.selfID, damage, 0.1f);
            }
        }
        else
        {
            if (soldier.target != null && soldier.monsterBase != null)
            {
                soldier.monsterBase.iHealth.ApplyDamageToNeighbourOject((int)soldier.selfID, damage, 0.1f);
            }
        }
    }

    public override void Skill1()
    {
        if (soldier.monsterBase != null && !GameStatic.isPVPMode || soldier._soldierBase != null && GameStatic.isPVPMode)
        {
            // The target position is read once, when the skill is cast, so the move does not
            // follow a target that walks away.
            Vector3 target;
            if (GameStatic.isPVPMode)
            {
                target = soldier._soldierBase.transform.position;
            }
            else
            {
                target = soldier.monsterBase.transform.position;
            }
            // SetSpeedBased makes the 5.0 a speed in units per second instead of a duration, so a
            // target 10 units away is reached in 2 seconds.
            transform.DOMove(target, 5.0f).SetSpeedBased().OnComplete(() => MakeDamageSkill());
            
        }
    }
    void MakeDamageSkill()
    {
        // Runs on arrival, so it reads the enemy reference again and skips the hit when that
        // reference is null.
        var damage = (Random.Range(soldier.atkMin, soldier.atkMax));
        // making dmg all
        if (GameStatic.isPVPMode)
        {
            if (soldier._soldierBase != null)
            {
                // Example: a roll of 12 deals 36 before armor.
                soldier._soldierBase.iHealth.ApplyDamage((int)soldier.selfID, damage * 3.0f);
            }
        }
        else
        {
            if (soldier.monsterBase != null)
            {
                soldier.monsterBase.iHealth.ApplyDamage((int)soldier.selfID, damage * 3.0f);
            }
        }
    }

}
