/*
 * Drives one hero's two basic attacks and four skills through PlayerAttackBase overrides, reading
 * stats, target and facing from the shared player object. The basic attacks branch on
 * GameStatic.isPVPMode to pick player._soldierBase or player.monsterBase as the victim. Skill1 and
 * Skill2 take effects from the two pools built in Start, and Skill2 and Skill3 also cast their own
 * rays or boxes. Skill4 changes player stats and the public skin field, and a coroutine on this
 * component undoes them ten seconds later.
 */
using UnityEngine;

public class Attack90003 : PlayerAttackBase
{
    [HideInInspector] public int skin = 0;
    [SerializeField] GameObject skill1Prefab;
    [SerializeField] GameObject skill2Prefab;

    public override void Start()
    {
        // Pre-creates two instances of each prefab that Skill1 and Skill2 later take with
        // ReuseObject.
        PoolManager.instance.CreatePool(skill1Prefab, 2);
        PoolManager.instance.CreatePool(skill2Prefab, 2);
    }
    public override void Attack1()
    {
        // Damage lands only when there is a target, the victim for the current mode is set and
        // RaycastChecking passes; the roll lies between atkMin and atkMax and is credited to
        // selfID.
        if (GameStatic.isPVPMode)
        {
            if (player.target != null && player._soldierBase != null && player.RaycastChecking())
            {
                var damage = Random.Range(player.atkMin, player.atkMax);
                player._soldierBase.iHealth.ApplyDamage((int)player.selfID, damage);
            }
        }
        else
        {
            if(player.target != null && player.monsterBase != null && player.RaycastChecking())
            {
                var damage = Random.Range(player.atkMin, player.atkMax);
                player.monsterBase.iHealth.ApplyDamage((int)player.selfID, damage);
            }
        }
    }

    public override void Attack2()
    {
        // Same gate and roll as Attack1, but the damage goes through ApplyDamageToNeighbourOject
        // with 0.25f as the extra argument.
        if(GameStatic.isPVPMode)
        {
            if(player.target != null && player._soldierBase != null && player.RaycastChecking())
            {
                var damage = Random.Range(player.atkMin, player.atkMax);
                player._soldierBase.iHealth.ApplyDamageToNeighbourOject((int)player.selfID, damage, 0.25f);
            }
        }
        else
        {
            if (player.target != null && player.monsterBase != null && player.RaycastChecking())
            {
                var damage = Random.Range(player.atkMin, player.atkMax);
                player.monsterBase.iHealth.ApplyDamageToNeighbourOject((int)player.selfID, damage, 0.25f);
            }
        }
    }

    public override void Skill1()
    {
        if (player.target != null)
        {
            SoundManager.Play("90003Skill1SFX");
            // Each curve step moves this component's transform; the projectile spawns only in the
            // completion callback, at the player's position at that moment, with 1.2 times atk
            // (100 gives 120).
            StartCoroutine(MotionUtils.Curve(player.selfTransform.position, player.target.transform.position, value =>
            {
                transform.position = value;
            }, () =>
            {
                var skill1 = PoolManager.instance.ReuseObject(skill1Prefab, player.selfTransform.position, Quaternion.identity);
                var skill1Controller = skill1.GetComponent<Skill1__90003>();
                skill1Controller.targetLayerMask = player.targetLayerMask;
                skill1Controller._player = player;
                skill1Controller.id = (int)player.selfID;
                skill1Controller.damage = player.atk * 1.2f;
            }, 2.5f, 9.81f));
        }
    }

    public override void Skill2()
    {
        SoundManager.Play("90003Skill2SFX");
        // isFacing false aims right and true aims left; the effect appears one unit ahead on that
        // side.
        var direction = !player.isFacing ? Vector2.right : -Vector2.right;
        PoolManager.instance.ReuseObject(skill2Prefab, player.selfTransform.position + (Vector3)direction, Quaternion.identity);
        // Up to three 4-unit rays, stacked upward by verticalDistanceBetweenRays, are tried in
        // order.
        for (int i = 0; i < 3; i++)
        {
            var originPosition = new Vector2(player.selfTransform.position.x, player.selfTransform.position.y + i * player.verticalDistanceBetweenRays);
            var hits = Physics2D.RaycastAll(originPosition, direction, 4, player.targetLayerMask);
            foreach (var hit in hits)
            {
                if(hit)
                {
                    // Push-and-slow reaches only the opposing kind in PvP and only non-tower
                    // monsters otherwise, but every hit still takes 1.5 times atk (100 gives 150).
                    if (GameStatic.isPVPMode)
                    {
                        if(player.isEnemy)
                        {
                            if (hit.collider.gameObject.GetComponent<SoldierController>() != null)
                            {
                                hit.collider.gameObject.GetComponent<IEffect>().PushAndSlow();
                            }
                        }
                        else
                        {
                            if (hit.collider.gameObject.GetComponent<MonsterController>() != null)
                            {
                                hit.collider.gameObject.GetComponent<IEffect>().PushAndSlow();
                            }
                        }
                    }
                    else
                    {
                        if (hit.collider.gameObject.GetComponent<MonsterController>() != null && !hit.collider.gameObject.GetComponent<MonsterController>().isTower)
                        {
                            hit.collider.gameObject.GetComponent<IEffect>().PushAndSlow();
                        }
                    }
                    hit.collider.gameObject.GetComponent<IHealth>().ApplyDamage((int)player.selfID, player.atk * 1.5f);
                }
            }
            // Stopping at the first row with any hits keeps a tall target from being damaged once
            // per row.
            if(hits.Length > 0)
            {
                break;
            }
        }
    }

    public override void Skill3()
    {
        SoundManager.Play("90003Skill3SFX");
        Vector2 size = new Vector2(2.5f, 3.2f);
        Collider2D[] hitColliders = null;
        StartCoroutine(CoroutineUtils.Blink(3.5f, 0.2f, bValue =>
        {
            Vector3 targetPos = new Vector3(player.centerPivot.position.x, player.centerPivot.position.y + 0.2f, player.centerPivot.position.z);
            // The 2.5 by 3.2 box, centred 0.2 above centerPivot, is queried again on every blink,
            // so targets that enter during the skill are hit too.
            hitColliders = Physics2D.OverlapBoxAll(targetPos, size, 0, player.targetLayerMask);
            foreach (var hit in hitColliders)
            {
                if (hit)
                {
                    int damage = player.atk;
                    // Integer division on each blink: atk 103 gives 25.
                    hit.GetComponent<IHealth>().ApplyDamage((int)player.selfID, damage / 4);
                }
            }
        }, () =>
        {

        }));
    }

    public override void Skill4()
    {
        SoundManager.Play("90003Skill4SFX");
        skin = 1;
        // The bonuses are stored as rounded deltas so the revert subtracts exactly what was added;
        // def 40 gains 20.
        int atk = Mathf.RoundToInt(player.atk * 0.3f), atkMin = Mathf.RoundToInt(player.atkMin * 0.3f), atkMax = Mathf.RoundToInt(player.atkMax * 0.3f);
        int def = Mathf.RoundToInt(player.def * 0.5f);
        float atkSpeed = player.atkSpeed;
        player.atk += atk;
        player.atkMin += atkMin;
        player.atkMax += atkMax;
        player.def += def;
        // Attack speed gets a whole-number bonus, so 10 becomes 13, and it is later restored from
        // the saved value rather than by subtraction.
        player.atkSpeed += Mathf.RoundToInt(player.atkSpeed * 0.3f);

        // The revert takes back what was added, so 130 drops back to 100.
        StartCoroutine(CoroutineUtils.WaitSeconds(10f, () =>
        {
            skin = 0;
            player.atk -= atk;
            player.atkMin -= atkMin;
            player.atkMax -= atkMax;
            player.def -= def;
            player.atkSpeed = atkSpeed;
        }));
    }
}
