/*
 * Gives a boss a melee neighbour hit and, in special mode, one of three skills: a toxic area, a
 * green arrow that also heals the boss, or a summon of three monsters. Start only caches the
 * BossController. Both attacks need that controller, a target and a soldier.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Attack13016 : MonsterAttackBase
{
    private BossController boss;
    public GameObject area_toxic;
    public GameObject arrow_green;

    public override void Start()
    {
        boss = GetComponent<BossController>();
    }

    public override void Attack1()
    {
        if (boss.target != null && boss.soldierBase != null)
        {
            var damage = UnityEngine.Random.Range(boss.atkMin, boss.atkMax);
            // Both attacks use the same 0.3 neighbour hit, and the skill roll comes after the hit.
            boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.3f);

            if(boss.isSpecialAtk) {
                CallSkill();
            }
        }
    }

    public override void Attack2()
    {
        if (boss.target != null && boss.soldierBase != null)
        {
            var damage = UnityEngine.Random.Range(boss.atkMin, boss.atkMax);
            boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.3f);

            if(boss.isSpecialAtk) {
                CallSkill();
            }
        }
    }

    public void CallSkill() {
        // With roll in 0..99, this gives 39% toxic area (61..99), 30% arrow (31..60) and 31% summon
        // (0..30).
        var roll = UnityEngine.Random.Range(0, 100);
        if(roll > 60) {
            CallArena_Toxic();
        } else if(roll > 30) {
            CallArrow();
        } else {
            boss.gameManager.BossSpawnThreeMonster(boss.selfTransform.position);
        }
    }

    private void CallArena_Toxic() {
        // Poison is applied only once, here at the moment of casting, to soldiers within 0.7 of
        // the boss's centre at that moment.
        PoolManager.instance.ReuseObject(area_toxic, boss.selfTransform.position, Quaternion.identity);
        Collider2D[] colliders = Physics2D.OverlapCircleAll(boss.centerPoint, 0.7f, (int)boss.targetLayerMask);
        foreach(Collider2D col in colliders) {
            if(col.gameObject.CompareTag("Soldier") && col.gameObject.GetComponent<IEffect>() != null) {
                // Poison strength is 30% of attack, so atk 50 gives 15.
                col.gameObject.GetComponent<IEffect>().Poison(boss.atk * 0.3f);
            }
        }
    }

    private void CallArrow() {
        var flipRotate = boss.isFacing ? Vector2.left : Vector2.right;
        var arrow = PoolManager.instance.ReuseObject(arrow_green, boss.centerPoint, Quaternion.identity);
        arrow.transform.localScale = new Vector3(flipRotate.x,1,1);
        var arrowGreen = arrow.GetComponent<ArrowGreenEffect>();
        // The arrow ends 5 units from the boss's centre in the facing direction. With the
        // speed-based tween at one unit per second, the flight lasts about 5 seconds.
        arrowGreen.targetPos = boss.centerPoint.x + flipRotate.x * 5;
        arrowGreen.damage = boss.atk;
        arrowGreen.isFlip = boss.isFacing;
        arrow.transform.DOMoveX(arrowGreen.targetPos, 1f).SetSpeedBased().SetEase(Ease.Linear).OnComplete(delegate { arrowGreen.Destroy(); });
        // Casting the arrow heals the boss by twice its attack, so atk 50 adds 100.
        boss.iHealth.AdditionHealth(boss.atk * 2);
    }
}
