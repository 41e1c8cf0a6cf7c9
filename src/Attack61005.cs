/*
 * Gives a soldier two single-target attacks, a splash attack that shows a pooled effect, and a
 * timed buff. Attack1 and Attack2 roll damage and apply it in the same way to the target of the
 * current mode. Skill1 sets soldier.isGodFire for ten seconds through a coroutine kept in
 * ctGodFire, so casting it again restarts the timer.
 */
using UnityEngine;

public class Attack61005 : SoldierAttackBase
{
    public GameObject Effect3;
    /// <summary>
    /// Handle to the running ten-second timer, kept so that a new cast can stop it.
    /// </summary>
    Coroutine ctGodFire;
    public override void Attack1()
    {
        if (GameStatic.isPVPMode)
        {
            if (soldier.target != null && soldier._soldierBase != null)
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

    public override void Attack3()
    {

        if (soldier.target != null)
        {
            // The effect is spawned whenever a target exists, even if the hit below is skipped
            // because the enemy reference is null.
            var effectSkill3 = PoolManager.instance.ReuseObject(Effect3, soldier.target.transform.position, Quaternion.identity);
            // making dmg all
            var damage = (Random.Range(soldier.atkMin, soldier.atkMax));
            if (GameStatic.isPVPMode)
            {
                if (soldier._soldierBase != null && soldier._soldierBase.iHealth != null)
                {
                    // Double damage in a 0.3 radius: a roll of 15 becomes 30 before armor.
                    soldier._soldierBase.iHealth.ApplyDamageToNeighbourOject((int)soldier.selfID, damage*2.00f, 0.3f);
                }
            }
            else
            {
                if (soldier.monsterBase != null)
                {
                    soldier.monsterBase.iHealth.ApplyDamageToNeighbourOject((int)soldier.selfID, damage * 2.00f, 0.3f);
                }
            }

        }
    
    }

    public override void Skill1()
    {
        if (ctGodFire != null)
        {
            // Stopping the old timer keeps it from clearing isGodFire partway through the new ten
            // seconds.
            StopCoroutine(ctGodFire);
        }
        soldier.isGodFire = true;
        ctGodFire = StartCoroutine(CoroutineUtils.WaitSeconds(10f, () =>
       {
           soldier.isGodFire = false;
       }));
    }
}
