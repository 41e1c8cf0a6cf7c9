/*
 * Boss whose Attack1 and Skill1 are identical: given a target and a soldier base, each rolls
 * integer damage from atkMin up to but not including atkMax and splashes it onto the target and
 * its neighbours.
 */
using UnityEngine;

public class Attack20009 : MonsterAttackBase
{
    BossController boss;

    public override void Start()
    {
        boss = GetComponent<BossController>();
    }

    public override void Attack1()
    {
        if (boss.target != null
            && boss.soldierBase != null)
        {
            int damage = Random.Range(boss.atkMin, boss.atkMax);
            boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.1f);
        }
    }
    public override void Skill1()
    {
        if (boss.target != null
            && boss.soldierBase != null)
        {
            int damage = Random.Range(boss.atkMin, boss.atkMax);
            boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.1f);
        }
    }
}
