/*
 * Boss whose Attack1 splashes rolled damage onto the target and its neighbours. Attack2 is
 * overridden with an empty body, so calling it does nothing.
 */
using UnityEngine;

public class Attack20017 : MonsterAttackBase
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
    }
}
