/*
 * Boss that pools five eggs on Start, splashes rolled damage onto neighbours on Attack1, and on
 * Skill1 lays at most one pooled egg near itself. Skill1 reads the inherited monster, not boss,
 * for its position and nav map.
 */
using UnityEngine;

public class Attack20005 : MonsterAttackBase
{
    public GameObject eggPrefab;

    BossController boss;
    public override void Start()
    {
        boss = GetComponent<BossController>();
        PoolManager.instance.CreatePool(eggPrefab, 5, boss.selfTransform.parent);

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

    /// <summary>
    /// Unlike Attack1, Skill1 runs with no target check.
    /// </summary>
    public override void Skill1()
    {
        // The loop ends when the nav map accepts a point within one unit, or after ten tries
        // without an egg.
        for (int tries = 0; tries < 10; tries++)
        {
            Vector3 pos = monster.selfTransform.position + (Vector3)Random.insideUnitCircle;
            if (monster.navAgent.map.PointIsValid(pos))
            {
                GameManager.Instance.PoolSpawnMonster(eggPrefab, pos, Quaternion.identity);
                break;
            }
        }
    }

}
