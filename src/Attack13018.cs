/*
 * Gives a boss a melee neighbour hit that may also break armour or stun the soldier. In special
 * mode it adds one of three skills: a summon, fire flies or a pushing arrow. Start caches the
 * BossController. Attack1 and Attack2 run the same steps in the same order: the hit, then the
 * status roll, then the skill roll.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Attack13018 : MonsterAttackBase
{
    private BossController boss;
    public GameObject fire_fly;
    public GameObject push_arrow;

    public override void Start()
    {
        boss = GetComponent<BossController>();
    }

    public override void Attack1()
    {
        if (boss.target != null && boss.soldierBase != null)
        {
            var damage = UnityEngine.Random.Range(boss.atkMin, boss.atkMax);
            boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.3f);

            // With roll in 0..99, this gives 19% armour break (81..99) and 20% stun for 4 (61..80).
            var roll = UnityEngine.Random.Range(0, 100);
            if(roll > 80) {
                // The effect applies only if the soldier has an IEffect component; without one the
                // roll passes with no effect.
                if(boss.soldierBase.GetComponent<IEffect>() != null) {
                    boss.soldierBase.GetComponent<IEffect>().ArmorBreaking(10);
                }
            } else if (roll > 60) {
                if(boss.soldierBase.GetComponent<IEffect>() != null) {
                    boss.soldierBase.GetComponent<IEffect>().Stun(4);
                }
            }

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

            // Same split as in Attack1: 81..99 breaks armour, 61..80 stuns and 0..60 adds nothing.
            var roll = UnityEngine.Random.Range(0, 100);
            if(roll > 80) {
                if(boss.soldierBase.GetComponent<IEffect>() != null) {
                    boss.soldierBase.GetComponent<IEffect>().ArmorBreaking(10);
                }
            } else if (roll > 60) {
                if(boss.soldierBase.GetComponent<IEffect>() != null) {
                    boss.soldierBase.GetComponent<IEffect>().Stun(4);
                }
            }

            if(boss.isSpecialAtk) {
                CallSkill();
            }
        }
    }

    private void CallSkill() {
        // Of 0..99, the values 81..99 summon (19%), 41..80 call fire flies (40%) and 0..40 fire
        // the arrow (41%).
        var roll = UnityEngine.Random.Range(0, 100);
        if(roll > 80) {
            boss.gameManager.BossSpawnThreeMonster(boss.selfTransform.position);
        } else if (roll > 40) {
            CallFireSoldier();
        } else {
            CallArrow();
        }
    }

    private void CallFireSoldier() {
        for(int i = 0; i < 5; i++) {
            // Five flies appear within 0.5 of the target, and each is given the target's position
            // at cast time.
            var pos = (Vector2)boss.target.transform.position + UnityEngine.Random.insideUnitCircle * 0.5f;
            var fire = PoolManager.instance.ReuseObject(fire_fly, pos, Quaternion.identity);
            var skill = fire.GetComponent<FireEffect>();
            skill.targetPos = boss.target.transform.position;
            skill.damage = boss.atk;
        }
    }

    private void CallArrow() {
        var flipRotate = boss.isFacing ? Vector2.left : Vector2.right;
        // The arrow starts at this object's transform position rather than at centerPoint.
        var arrow = PoolManager.instance.ReuseObject(push_arrow, transform.position, Quaternion.identity);
        arrow.transform.localScale = new Vector3(flipRotate.x,1,1);
        var pushArrow = arrow.GetComponent<PushArrowEffect>();
        // The end point is measured from the target, not the boss, so the flight covers the gap
        // plus 5. With the boss at x = 0 facing right and the target at x = 3, targetPos is 8, and
        // at one unit per second the arrow takes about 8 seconds.
        pushArrow.targetPos = boss.target.transform.position.x + flipRotate.x * 5;
        // isFace is always the opposite of the boss's isFacing.
        pushArrow.isFace = !GetComponent<BossController>().isFacing;
        arrow.transform.DOMoveX(pushArrow.targetPos, 1f).SetSpeedBased().SetEase(Ease.Linear).OnComplete(delegate { pushArrow.Destroy(); });
    }
}
