/*
 * Ranged boss that pools three bullets, two fire objects and two push arrows on Start. In normal
 * mode Attack1 fires a pooled bullet from bullPosition to the target's centre point at speed 7. In
 * special mode a random roll picks one of three effects: healing nearby Monster-tagged allies,
 * dropping fire around the target, or sending a push arrow past the target with a DOTween move.
 */
using UnityEngine;
using DG.Tweening;
public class Attack20016 : MonsterAttackBase
{
    public GameObject bulletPrefab;
    public Transform bullPosition;

    public GameObject fire_fly;

    public GameObject push_arrow;

    BossController boss;

    public override void Start()
    {
        boss = GetComponent<BossController>();

        PoolManager.instance.CreatePool(bulletPrefab, 3, boss.selfTransform.parent);

        PoolManager.instance.CreatePool(fire_fly, 2, boss.selfTransform.parent);
        PoolManager.instance.CreatePool(push_arrow, 2, boss.selfTransform.parent);
    }

    public override void Attack1()
    {
        if (boss.target != null
            && boss.soldierBase != null)
        {
            if (!boss.isSpecialAtk)
            {
                var bulletObj = PoolManager.instance.ReuseObject(bulletPrefab, bullPosition.position, Quaternion.identity);

                var bullet = bulletObj.GetComponent<BulletBase>();
                bullet.damage = Random.Range(boss.atkMin, boss.atkMax);
                bullet.LinearLaunch(bullPosition.position, boss.soldierBase.centerPoint, speed: 7);
            }
            else
            {
                // If roll is above 0.66 the boss heals, if it is above 0.33 it drops fire, and
                // otherwise it fires the push arrow, so each branch has about one third of the
                // odds.
                float roll = Random.value;
                if (roll > 0.66f)
                {
                    // The heal search uses selfLayerMask with a 2.5 radius, so it reaches the
                    // boss's own side rather than the soldiers.
                    Collider2D[] hitTargets = Physics2D.OverlapCircleAll(boss.centerPoint, 2.5f, boss.selfLayerMask.value);
                    for (int i = 0; i < hitTargets.Length; i++)
                    {
                        if (hitTargets[i].gameObject.CompareTag("Monster"))
                        {
                            if (hitTargets[i].gameObject.GetComponent<IEffect>() != null)
                            {
                                // The third argument is 30% of atk, rounded; atk 25 gives 7.5,
                                // which RoundToInt turns into 8.
                                hitTargets[i].gameObject.GetComponent<IEffect>().RecoverHp(3, 0.5f, Mathf.RoundToInt(boss.atk * 0.3f));
                            }
                        }
                    }
                }
                else if (roll > 0.33f)
                {
                    // Five fire objects each spawn within 0.5 of the target, but all share the
                    // target's exact position as targetPos and deal full atk.
                    for (int i = 0; i < 5; i++)
                    {
                        Vector2 pos = (Vector2)boss.target.transform.position + Random.insideUnitCircle * 0.5f;
                        var fire = PoolManager.instance.ReuseObject(fire_fly, pos, Quaternion.identity);

                        var skill = fire.GetComponent<FireEffect>();
                        skill.targetPos = boss.target.transform.position;
                        skill.damage = boss.atk;
                    }
                }
                else
                {
                    // When isFacing is true the direction is -1, so the arrow is mirrored on x and
                    // travels left.
                    Vector2 flipRotate = boss.isFacing ? -Vector2.right : Vector2.right;
                    var arrow = PoolManager.instance.ReuseObject(push_arrow, bullPosition.position, Quaternion.identity);
                    arrow.transform.localScale = new Vector3(flipRotate.x, 1, 1);
                    var pushArrow = arrow.GetComponent<PushArrowEffect>();

                    // The arrow stops five units past the target along that direction; with the
                    // target at x 3 and isFacing true, it stops at -2.
                    pushArrow.targetPos = boss.target.transform.position.x + flipRotate.x * 5;
                    pushArrow.isFace = !boss.isFacing;
                    // SetSpeedBased makes the 1 a speed of one unit per second, so a longer path
                    // takes longer. The arrow's Destroy runs only when the move completes.
                    arrow.transform.DOMoveX(pushArrow.targetPos, 1).SetEase(Ease.Linear).SetSpeedBased().OnComplete(() => pushArrow.Destroy());
                }

            }
        }
    }
}
