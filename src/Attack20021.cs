/*
 * Boss with three splash attacks on the current target and its neighbours. Attack1 and Attack2 are
 * identical, and Skill1 doubles the roll.
 */
using UnityEngine;

public class Attack20021 : MonsterAttackBase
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

    public override void Attack2()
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
            // Doubling gives 20 to 38 when atkMin is 10 and atkMax is 20.
            boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage * 2, 0.1f);
        }
    }
}
