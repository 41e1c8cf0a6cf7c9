using UnityEngine;

/// <summary>
/// Boss attack that deals melee splash damage or, on a special attack, summons either three
/// monsters or eight skeletons, each with equal odds.
/// </summary>
public class Attack20002 : MonsterAttackBase
{
    public GameObject skeletonPrefab;
    BossController boss;

    public override void Start()
    {
        boss = GetComponent<BossController>();
        // The pool holds ten skeletons, which is more than one eight-skeleton summon needs.
        PoolManager.instance.CreatePool(skeletonPrefab, 10, boss.selfTransform.parent);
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
                if (Random.Range(0, 100) < 50)
                {
                    boss.gameManager.BossSpawnThreeMonster(boss.selfTransform.position);
                }
                else
                {
                    for (int i = 0, tries = 0; i < 8 && tries < 80; tries++)
                    {
                        // Each try picks a point within one unit of the boss, and only a point the
                        // nav map accepts counts toward the eight skeletons. After 80 tries fewer
                        // spawn if the map rejects the rest.
                        Vector3 pos = boss.selfTransform.position + (Vector3)Random.insideUnitCircle;
                        if (boss.navAgent.map.PointIsValid(pos))
                        {
                            GameManager.Instance.PoolSpawnMonster(skeletonPrefab, pos, Quaternion.identity);
                            i++;
                        }
                    }
                }

            }
        }
    }
}
