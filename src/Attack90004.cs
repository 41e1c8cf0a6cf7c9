/*
 * Implements a hero whose basic attacks can lifesteal and whose Skill4 starts a timed
 * transformation. Start sets a private layer mask from player.isEnemy and fills three pools;
 * Skill3 queries with that mask, while the other skills cast with player.targetLayerMask. isWolf
 * is the only state shared between calls: AnimationTransition toggles it together with animator
 * layer 1, and Attack1 reads it to switch from single-target to neighbour damage. Skill4 buffs
 * stats, refills health and schedules a revert plus the skill4_wolf trigger twenty seconds later.
 */
using UnityEngine;

public class Attack90004 : PlayerAttackBase
{
    [SerializeField] LayerMask targetLayerMask;
    [SerializeField] GameObject skill1Prefab;
    [SerializeField] GameObject skill2Prefab;
    [SerializeField] GameObject skill3Prefab;
    bool isWolf;

    public override void Start()
    {
        // An enemy-side player searches Monster_Layer and any other player searches Soldier_Layer;
        // the mask holds just that one layer bit.
        if (player.isEnemy)
        {
            targetLayerMask = 1 << LayerMask.NameToLayer("Monster_Layer");
        }
        else
        {
            targetLayerMask = 1 << LayerMask.NameToLayer("Soldier_Layer");
        }
        PoolManager.instance.CreatePool(skill1Prefab, 2);
        PoolManager.instance.CreatePool(skill2Prefab, 5);
        PoolManager.instance.CreatePool(skill3Prefab, 10);
    }

    public override void Attack1()
    {
        if (GameStatic.isPVPMode)
        {
            // Damage is the roll times 1.1, so 60 becomes 66; lifesteal heals a quarter of the
            // unmultiplied roll, which here is 15.
            if (player.target && player._soldierBase && player.RaycastChecking())
            {
                var damage = Random.Range(player.atkMin, player.atkMax);
                // isWolf changes only through AnimationTransition, so this branch follows the
                // animator's form switch rather than Skill4 directly.
                if (!isWolf)
                {
                    player._soldierBase.iHealth.ApplyDamage((int)player.selfID, damage * 1.1f);
                }
                else
                {
                    player._soldierBase.iHealth.ApplyDamageToNeighbourOject((int)player.selfID, damage * 1.1f, 0.15f);
                }
                if (player.isLifeSteal)
                {
                    player.iHealth.AdditionHealth(Mathf.RoundToInt(damage / 4f));
                }
            }
        }
        else
        {
            if (player.target && player.monsterBase && player.RaycastChecking())
            {
                var damage = Random.Range(player.atkMin, player.atkMax);
                if (!isWolf)
                {
                    player.monsterBase.iHealth.ApplyDamage((int)player.selfID, damage * 1.1f);
                }
                else
                {
                    player.monsterBase.iHealth.ApplyDamageToNeighbourOject((int)player.selfID, damage * 1.1f, 0.15f);
                }
                if (player.isLifeSteal)
                {
                    player.iHealth.AdditionHealth(Mathf.RoundToInt(damage / 4f));
                }
            }
        }
    }

    public override void Attack2()
    {
        if (GameStatic.isPVPMode)
        {
            if (player.target && player._soldierBase && player.RaycastChecking())
            {
                var damage = Random.Range(player.atkMin, player.atkMax);
                // There is no 1.1 multiplier here, and the heal is a third of the roll, so a roll
                // of 60 heals 20.
                player._soldierBase.iHealth.ApplyDamageToNeighbourOject((int)player.selfID, damage, 0.15f);
                if (player.isLifeSteal)
                {
                    player.iHealth.AdditionHealth(Mathf.RoundToInt(damage / 3f));
                }
            }
        }
        else
        {
            if (player.target && player.monsterBase && player.RaycastChecking())
            {
                var damage = Random.Range(player.atkMin, player.atkMax);
                player.monsterBase.iHealth.ApplyDamageToNeighbourOject((int)player.selfID, damage, 0.15f);
                if (player.isLifeSteal)
                {
                    player.iHealth.AdditionHealth(Mathf.RoundToInt(damage / 3f));
                }
            }
        }
    }

    public override void Skill1()
    {
        SoundManager.Play("90004Skill1SFX");
        var direction = !player.isFacing ? Vector2.right : -Vector2.right;
        var skill1Effect = PoolManager.instance.ReuseObject(skill1Prefab, player.selfTransform.position, Quaternion.identity);
        // Scaling x by the direction's sign mirrors the effect to face left when isFacing is true.
        skill1Effect.transform.localScale = new Vector3(direction.x, 1, 1);
        // All three 3-unit rows are cast with no early exit, so a target crossed by several rows
        // is stunned and damaged once per row.
        for (int i = 0; i < 3; i++)
        {
            var originPosition = new Vector2(player.selfTransform.position.x, player.selfTransform.position.y + i * player.verticalDistanceBetweenRays);
            var hits = Physics2D.RaycastAll(originPosition, direction, 3, player.targetLayerMask);
            foreach (var hit in hits)
            {
                // Colliders tagged CampB are skipped; every other hit is stunned with 2 and takes
                // atk.
                if (hit && !hit.collider.CompareTag("CampB"))
                {
                    hit.collider.gameObject.GetComponent<IEffect>().Stun(2);

                    hit.collider.gameObject.GetComponent<IHealth>().ApplyDamage((int)player.selfID, player.atk);
                }
            }
        }
    }

    public override void Skill2()
    {
        SoundManager.Play("90004Skill2SFX");
        var direction = !player.isFacing ? Vector2.right : -Vector2.right;
        // i counts the soldiers still to spawn (two), and col walks twelve candidate heights from
        // -0.6 to 2.7 in steps of 0.3; spawning stops after two valid points or when the
        // candidates run out, which can leave fewer than two.
        for (int i = 2, col = -2; i > 0 && col < 10; col++)
        {
            // The small 0.1 x offset goes right when isFacing is true and left otherwise.
            var position = player.selfTransform.position + new Vector3(0.1f * (player.isFacing ? 1 : -1), col * 0.3f, 0);
            if(player.navAgent.map.PointIsValid(position))
            {
                GameManager.Instance.PoolSpawnSoldier(skill2Prefab, position, Quaternion.identity, player);
                i--;
            }
        }
    }

    public override void Skill3()
    {
        SoundManager.Play("90004Skill3SFX");
        // Radius 3 around centerPivot, filtered by the mask this component set in Start.
        var hits = Physics2D.OverlapCircleAll(player.centerPivot.position, 3, targetLayerMask);
        foreach (var hit in hits)
        {
            // A target needs the tag for the current mode and a SoldierBase component; outside
            // PvP, towers are left out.
            if (GameStatic.isPVPMode)
            {
                if (player.isEnemy)
                {
                    if (hit.gameObject.CompareTag("Soldier"))
                    {
                        var controller = hit.gameObject.GetComponent<SoldierBase>();
                        if (controller != null)
                        {
                            controller.iEffect.LifeSteal();
                        }
                    }
                }
                else
                {
                    if (hit.gameObject.CompareTag("Monster"))
                    {
                        var controller = hit.gameObject.GetComponent<SoldierBase>();
                        if (controller != null)
                        {
                            controller.iEffect.LifeSteal();
                        }
                    }
                }
            }
            else
            {
                if (hit.gameObject.CompareTag("Soldier"))
                {
                    var controller = hit.gameObject.GetComponent<SoldierBase>();
                    if (controller != null && !controller.isTower)
                    {
                        controller.iEffect.LifeSteal();
                    }
                }
            }
        }
        // The caster gets LifeSteal even when the circle finds no one.
        player.iEffect.LifeSteal();
    }

    public override void Skill4()
    {
        SoundManager.Play("90004Skill4SFX");
        // The 35 percent bonuses are rounded deltas so the revert removes exactly them; atkRange
        // is overwritten with 0.5 rather than raised.
        int atk = Mathf.RoundToInt(0.35f * player.atk), atkMin = Mathf.RoundToInt(0.35f * player.atkMin), atkMax = Mathf.RoundToInt(0.35f * player.atkMax);
        // Move speed and range are saved whole and restored by assignment, so any speed change
        // made during the twenty seconds is replaced at the revert.
        float moveSpeed = player.moveSpeed, atkRange = player.atkRange;
        player.atk += atk;
        player.atkMin += atkMin;
        player.atkMax += atkMax;
        player.moveSpeed += player.moveSpeed * 0.3f;
        player.atkRange = 0.5f;
        
        player.CurrentHp = player.hp;
        player.GetComponent<PlayerHealth>().ApplyDamage(0);
        // After 20 s the trigger starts the return animation; the revert takes back what was added
        // and restores speed and range, so atk 100 goes 135 then back to 100.
        StartCoroutine(CoroutineUtils.WaitSeconds(20f, () =>
        {
            player.animator.SetTrigger("skill4_wolf");
            player.atk -= atk;
            player.atkMin -= atkMin;
            player.atkMax -= atkMax;
            player.moveSpeed = moveSpeed;
            player.atkRange = atkRange;
        }));
    }

    public void AnimationTransition()
    {
        // Each call flips the form: entering sets the weight of animator layer 1 to 1, and leaving
        // sets it back to 0.
        if(!isWolf)
        {
            isWolf = true;
            player.animator.SetLayerWeight(1, 1);
        }
        else
        {
            isWolf = false;
            player.animator.SetLayerWeight(1, 0);
        }
    }
}
