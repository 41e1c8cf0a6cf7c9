/*
 * Gives one soldier type its attack moves: Attack1 hits the current target once, Attack2 hits it
 * and its neighbours, and Skill1 drops a pooled effect on the target. In PVE mode the hits go to
 * soldier.monsterBase and in PVP mode to soldier._soldierBase. A hit does nothing when the
 * reference for the current mode is null. Start fills the pool that Skill1 draws its effect from.
 */
using UnityEngine;

public class Attack61001 : SoldierAttackBase
{
    public GameObject Effect1;
    public override void Start()
    {
        base.Start();
        // Ten effects are pooled under the soldier's parent transform, and Skill1 takes its effect
        // from this pool.
        PoolManager.instance.CreatePool(Effect1, 10, soldier.selfTransform.parent);
    }
    public override void Attack1()
    {
        base.Attack1();
        if (soldier.monsterBase != null && !GameStatic.isPVPMode)
        {
            var damage = (Random.Range(soldier.atkMin, soldier.atkMax));
            soldier.monsterBase.iHealth.ApplyDamage((int)soldier.selfID, damage);
        }
        else if (soldier._soldierBase != null && GameStatic.isPVPMode)
        {
            var damage = (Random.Range(soldier.atkMin, soldier.atkMax));

            soldier._soldierBase.iHealth.ApplyDamage((int)soldier.selfID, damage);
        }
    }

    public override void Attack2()
    {
        base.Attack2();

        if (soldier.monsterBase != null && !GameStatic.isPVPMode)
        {
            var damage = (Random.Range(soldier.atkMin, soldier.atkMax));
            // Passes a splash radius of 0.15 along with the rolled damage.
            soldier.monsterBase.iHealth.ApplyDamageToNeighbourOject((int)soldier.selfID, damage, 0.15f);
        }
        else if (soldier._soldierBase != null && GameStatic.isPVPMode)
        {
            var damage = (Random.Range(soldier.atkMin, soldier.atkMax));
            soldier._soldierBase.iHealth.ApplyDamageToNeighbourOject((int)soldier.selfID, damage, 0.15f);
        }
    }
    public override void Skill1()
    {
        base.Skill1();
        if (soldier.target != null)
        {
            var effectSkill1 = PoolManager.instance.ReuseObject(Effect1, soldier.target.transform.position, Quaternion.identity);
            // The effect receives a reference to this soldier; its own behaviour lives in
            // Skill1__61001.
            effectSkill1.GetComponent<Skill1__61001>().soldier = soldier;
        }
    }
}
