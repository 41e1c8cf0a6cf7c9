/*
 * Boss with one melee attack that, given a target and a soldier base, applies rolled damage to the
 * target and its neighbours.
 */
using UnityEngine;

public class Attack20013 : MonsterAttackBase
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
}
