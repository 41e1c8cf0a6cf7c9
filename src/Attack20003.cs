using UnityEngine;

/// <summary>
/// Boss attack that deals melee splash damage or, on a special attack, lays one egg near itself.
/// </summary>
public class Attack20003 : MonsterAttackBase
{
    public GameObject eggPrefab;
    BossController boss;

    public override void Start()
    {
        boss = GetComponent<BossController>();
        PoolManager.instance.CreatePool(eggPrefab, 2, boss.selfTransform.parent);
    }

    public override void Attack1()
    {
        if (boss.target != null
            && boss.soldierBase != null)
        {
            if (!boss.isSpecialAtk)
            {
                int damage = Random.Range(boss.atkMin, boss.atkMax);
                boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.2f);
            }
            else
            {
                // The loop exits once it finds a point that the nav map accepts. If none of ten
                // points within one unit is valid, no egg is laid.
                for (int tries = 0; tries < 10; tries++)
                {
                    Vector3 pos = boss.selfTransform.position + (Vector3)Random.insideUnitCircle;
                    if (boss.navAgent.map.PointIsValid(pos))
                    {
                        GameManager.Instance.PoolSpawnMonster(eggPrefab, pos, Quaternion.identity);
                        break;
                    }
                }
            }
        }
    }
}
