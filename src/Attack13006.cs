/*
 * Runs the melee and special attacks of a boss that has a BossController on the same object. Start
 * caches that controller and pools the green arrows, so it must run before any attack. Attack1 and
 * Attack2 each either deal a neighbour hit to the soldier target or, when the boss is in special
 * mode or the target is a tower, hand off to SpecialAttack. SpecialAttack rolls once and picks one
 * of four skills.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Attack13006 : MonsterAttackBase
{
    public GameObject arrow_green;
    public GameObject fire_fly;
    public GameObject _bulletFire;
    private BossController boss;

    public override void Start()
    {
        boss = GetComponent<BossController>();
        // Three arrows are pooled under the boss's parent, and the arrow skill later draws from
        // this pool.
        PoolManager.instance.CreatePool(arrow_green, 3, boss.selfTransform.parent);
    }

    public override void Attack1()
    {
        // With no target or no soldier to hit, the call does nothing; monster targets are not
        // handled here.
        if (boss.target != null && boss.soldierBase != null)
        {
            if (boss.isSpecialAtk || boss.soldierBase.isTower)
            {
                SpecialAttack();
            }
            else
            {
                var damage = UnityEngine.Random.Range(boss.atkMin, boss.atkMax);
                boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.1f);
            }
        }
    }

    public override void Attack2()
    {
        if (boss.target != null && boss.soldierBase != null)
        {
            if (boss.isSpecialAtk || boss.soldierBase.isTower)
            {
                SpecialAttack();
            }
            else
            {
                var damage = UnityEngine.Random.Range(boss.atkMin, boss.atkMax);
                // Same as Attack1 except that the neighbour damage gets 0.2 instead of 0.1.
                boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.2f);
            }
        }
    }

    private void SpecialAttack()
    {
        // Random.value lies in 0..1, so the branches below fire about 30% (bullets), 30% (fire
        // flies), 20% (summon) and 20% (arrow and heal) of the time.
        var roll = UnityEngine.Random.value;
        if (roll > 0.7f)
        {
            SoundManager.Play("90005Skill2SFX");

            int i = 0;
            // Only points that land on a valid map cell count, so up to three bullets are sent out
            // in at most 30 tries.
            for (int tries = 0; i < 3 && tries < 30; tries++)
            {
                var offset = (Vector3)UnityEngine.Random.insideUnitCircle;
                // The x offset is made positive before the facing sign is applied, so every point
                // lands on one side of the boss. For example, offset = (-0.5, 0.3) with isFacing false
                // gives an offset of (1.0, 0.3, 0).
                var toPos = boss.selfTransform.position + new Vector3(Mathf.Abs(offset.x) * 2, offset.y, offset.z) * (boss.isFacing ? -1 : 1);

                if (boss.navAgent.map.PointIsValid(toPos))
                {
                    var bullet = PoolManager.instance.ReuseObject(_bulletFire, new Vector3(-3, 3, 0), Quaternion.identity);
                    var skill2 = bullet.GetComponent<Skill2_13006>();
                    // Each bullet deals half again the top melee damage, so atkMax 40 gives 60,
                    // and carries a stun time of 3.
                    skill2.damage = boss.atkMax * 1.5f;
                    skill2.timeStun = 3;
                    skill2.targetLayerMask = boss.targetLayerMask;
                    skill2.toPosition = toPos;
                    skill2.DoMove();
                    i++;
                }
            }
        }
        else if (roll > 0.4f)
        {
            // Five fire flies are spread within 0.5 of the target, and each is given the target's
            // position at cast time.
            for (int i = 0; i < 5; i++)
            {
                var pos = (Vector2)boss.target.transform.position + UnityEngine.Random.insideUnitCircle * 0.5f;
                var fire = PoolManager.instance.ReuseObject(fire_fly, pos, Quaternion.identity);
                var skill = fire.GetComponent<FireEffect>();
                skill.targetPos = boss.target.transform.position;
                skill.damage = boss.atk;
            }
        }
        else if (roll > 0.2f)
        {
            boss.gameManager.BossSpawnThreeMonster(boss.selfTransform.position);
        }
        else
        {
            var flipRotate = boss.isFacing ? Vector2.left : Vector2.right;
            var arrow = PoolManager.instance.ReuseObject(arrow_green, boss.centerPoint, Quaternion.identity);
            arrow.transform.localScale = new Vector3(flipRotate.x, 1, 1);
            var arrowGreen = arrow.GetComponent<ArrowGreenEffect>();
            // The arrow ends 5 units from the boss's centre in the facing direction. With
            // SetSpeedBased the 1f is a speed of one unit per second, so the flight takes about 5
            // seconds before OnComplete calls the arrow's Destroy.
            arrowGreen.targetPos = boss.centerPoint.x + flipRotate.x * 5;
            arrowGreen.damage = boss.atk;
            arrowGreen.isFlip = boss.isFacing;
            arrow.transform.DOMoveX(arrowGreen.targetPos, 1f).SetSpeedBased().SetEase(Ease.Linear).OnComplete(delegate { arrowGreen.Destroy(); });
            // Casting the arrow also heals the boss by twice its attack.
            boss.iHealth.AdditionHealth(boss.atk * 2);
        }
    }
}
