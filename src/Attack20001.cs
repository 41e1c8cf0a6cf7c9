/*
 * Boss attack that pools five toxic-area objects under the boss's parent on Start, then on Attack1
 * either splashes rolled damage onto the target or, in special mode or against a tower, picks
 * between summoning three monsters and a poison burst. Start must run first, since boss stays null
 * until then.
 */
using UnityEngine;

public class Attack20001 : MonsterAttackBase
{
    [SerializeField]
    GameObject area_toxic;
    BossController boss;

    public override void Start()
    {
        boss = GetComponent<BossController>();
        PoolManager.instance.CreatePool(area_toxic, 5, boss.selfTransform.parent);
    }

    public override void Attack1()
    {
        if ( boss.target != null
            && boss.soldierBase != null)
        {
            // A tower target always takes the special branch, even when isSpecialAtk is false.
            if (!boss.isSpecialAtk && !boss.soldierBase.isTower)
            {
                int damage = Random.Range(boss.atkMin, boss.atkMax);
                boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.2f);
            }
            else
            {
                // Range(0, 100) yields 0 to 99, so values 0 to 49 give an even 50% summon chance.
                if(Random.Range(0,100) < 50)
                {
                    boss.gameManager.BossSpawnThreeMonster(boss.selfTransform.position);
                }
                else
                {
                    PoolManager.instance.ReuseObject(area_toxic, boss.selfTransform.position, Quaternion.identity);
                    Collider2D[] hitTargets = Physics2D.OverlapCircleAll(boss.centerPoint, 0.6f, boss.targetLayerMask.value);
                    for (int i = 0; i < hitTargets.Length; i++)
                    {
                        if (hitTargets[i].gameObject.CompareTag("Soldier"))
                        {
                            if(hitTargets[i].gameObject.GetComponent<IEffect>() != null)
                            {
                                // Poison strength is 30% of atk, so with atk 40 each Soldier
                                // within 0.6 of the centre gets 12.
                                hitTargets[i].gameObject.GetComponent<IEffect>().Poison(boss.atk * 0.3f);
                            }
                        }
                    }
                }
            }
        }
    }
}
