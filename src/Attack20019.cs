/*
 * Boss whose Attack1 splashes rolled damage onto the target and its neighbours. Skill1 instead
 * damages every Soldier with an IHealth within 0.75 of the boss's centre, with no target check.
 */
using UnityEngine;

public class Attack20019 : MonsterAttackBase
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
        Collider2D[] hitTargets = Physics2D.OverlapCircleAll(boss.centerPoint, 0.75f, boss.targetLayerMask.value);

        for (int i = 0; i < hitTargets.Length; i++)
        {
            if (hitTargets[i].gameObject.CompareTag("Soldier") && hitTargets[i].gameObject.GetComponent<IHealth>() != null)
            {
                // Each soldier in range gets its own unscaled roll, so two soldiers can take
                // different amounts.
                float damage = UnityEngine.Random.Range(boss.atkMin, boss.atkMax);
                hitTargets[i].gameObject.GetComponent<IHealth>().ApplyDamage(damage);
            }
        }
    }
}
