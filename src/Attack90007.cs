/*
 * Implements one player character's attacks and skills, reading stats, facing and targets from the
 * shared PlayerController. Normal attacks hit the current target's SoldierBase in PvP or its
 * MonsterBase otherwise, and only after the raycast check passes. Skill4 calls AnimationTransition
 * to switch into a dragon form (isDragon), which enables the extra Attack3 ray strike; Skill3
 * buffs nearby soldiers and Skill1 spawns a pooled effect. Start must run first so the pools for
 * skill1Prefab and skill3Prefab exist before ReuseObject is called.
 */
using UnityEngine;

public class Attack90007 : PlayerAttackBase
{
    [SerializeField] private GameObject skill1Prefab;
    [SerializeField] private GameObject skill3Prefab;
    [SerializeField] private LayerMask selfLayerMask;

    [HideInInspector]
    public bool isDragon;

    public override void Start()
    {
        base.Start();
        // Three instances of each prefab are pre-created, and the skill3 pool is also given the
        // player's transform.
        PoolManager.instance.CreatePool(skill1Prefab, 3);
        PoolManager.instance.CreatePool(skill3Prefab, 3, player.selfTransform);
    }

    public override void Attack1()
    {
        base.Attack1();
        if (GameStatic.isPVPMode)
        {
            if (player.target && player._soldierBase && player.RaycastChecking())
            {
                // Damage is a random float between atkMin and atkMax; ApplyDamageToNeighbourOject
                // also receives 0.15f.
                float damage = Random.Range(player.atkMin, player.atkMax);
                player._soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.15f);
            }
        }
        else
        {
            if (player.target && player.monsterBase && player.RaycastChecking())
            {
                float damage = Random.Range(player.atkMin, player.atkMax);
                player.monsterBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.15f);
            }
            
        }
    }

    public override void Attack2()
    {
        base.Attack2();
        if (GameStatic.isPVPMode)
        {
            if (player.target && player._soldierBase && player.RaycastChecking())
            {
                float damage = Random.Range(player.atkMin, player.atkMax);
                player._soldierBase.iHealth.ApplyDamage(damage);
            }
        }
        else
        {
            if (player.target && player.monsterBase && player.RaycastChecking())
            {
                float damage = Random.Range(player.atkMin, player.atkMax);
                player.monsterBase.iHealth.ApplyDamage(damage);
            }
        }
    }

    public override void Attack3()
    {
        base.Attack3();
        if (isDragon)
        {
            SoundManager.Play("90007AttackSFXDragon");
            Vector2 dir = player.isFacing ? Vector2.left : Vector2.right;
            // Casts three parallel rays of length 2.5 from the player's position, stepping upward
            // by verticalDistanceBetweenRays. For example, with a spacing of 0.3 the origins sit
            // at y, y+0.3 and y+0.6. When isFacing is true the rays go left.
            for (int i = 0; i < 3; i++)
            {
                Vector2 posOrigin = new Vector2(player.selfTransform.position.x, player.selfTransform.position.y + i * player.verticalDistanceBetweenRays);
                RaycastHit2D[] hits = Physics2D.RaycastAll(posOrigin, dir, 2.5f, player.targetLayerMask);
                // Every collider on each ray takes atkMax, so a target crossed by two rays is
                // damaged twice.
                foreach (var hit in hits)
                {
                    if (hit)
                    {
                        hit.collider.gameObject.GetComponent<IHealth>().ApplyDamage(player.atkMax);
                    }
                }
            }
        }
    }

    public override void Skill1()
    {
        base.Skill1();
        GameObject skill1 = PoolManager.instance.ReuseObject(skill1Prefab, player.selfTransform.position, Quaternion.identity);
        var skill1Controller = skill1.GetComponent<Skill1__90007>();
        if (GameStatic.isPVPMode)
        {
            skill1Controller.targetLayerMask = player.targetLayerMask;
        }
        // Skill1 damage is 1.5 times atkMax, so 20 becomes 30. Outside PvP the effect keeps its
        // own targetLayerMask.
        skill1Controller.damage = player.atkMax * 1.5f;
    }

    public override void Skill2()
    {
        base.Skill2();
        if (player.target)
        {
            SoundManager.Play("90007Skill2SFX");
            Vector2 dir = player.isFacing ? Vector2.left : Vector2.right;
            // Uses the same three-ray pattern as the dragon strike, but 2 units long and for 2
            // times atkMax. Outside PvP towers are skipped; in PvP any SoldierBase counts.
            for (int i = 0; i < 3; i++)
            {
                Vector2 posOrigin = new Vector2(player.selfTransform.position.x, player.selfTransform.position.y + i * player.verticalDistanceBetweenRays);
                RaycastHit2D[] hits = Physics2D.RaycastAll(posOrigin, dir, 2f, player.targetLayerMask);
                foreach (var hit in hits)
                {
                    if (hit)
                    {
                        if (GameStatic.isPVPMode)
                        {
                            if (hit.collider.gameObject.GetComponent<SoldierBase>() != null)
                            {
                                hit.collider.gameObject.GetComponent<IHealth>().ApplyDamage(player.atkMax * 2);
                            }
                        }
                        else
                        {
                            if (hit.collider.gameObject.GetComponent<MonsterBase>() != null && hit.collider.gameObject.GetComponent<MonsterBase>().isTower == false)
                            {
                                hit.collider.gameObject.GetComponent<IHealth>().ApplyDamage(player.atkMax * 2);
                            }
                        }
                        
                    }
                }
            }
        }
    }

    public override void Skill3()
    {
        base.Skill3();
        SoundManager.Play("90007Skill3SFX");
        PoolManager.instance.ReuseObject(skill3Prefab, player.selfTransform.position, Quaternion.identity);

        // Searches within lookRange around centerPivot on selfLayerMask, and gives BuffDragon(20)
        // to each non-tower SoldierBase found.
        Collider2D[] overlap2D = Physics2D.OverlapCircleAll(player.centerPivot.position, player.lookRange, selfLayerMask);

        foreach (var item in overlap2D)
        {
            if (item)
            {
                if (item.gameObject.GetComponent<SoldierBase>() != null)
                {
                    if (item.gameObject.GetComponent<SoldierBase>().isTower == false)
                    {
                        item.gameObject.GetComponent<IEffect>().BuffDragon(20);
                    }
                }
                
            }
        }
    }

    public override void Skill4()
    {
        base.Skill4();
        SoundManager.Play("90007Skill4SFX");
        AnimationTransition();
        // Range is quadrupled for 30 seconds while Silent(30) is applied. The delayed callback
        // divides by 4 again, so 1.5 becomes 6 and then 1.5 again, provided nothing else changes
        // atkRange meanwhile; it then fires the dead_1 trigger.
        player.atkRange *= 4;
        player.Silent(30);
        StartCoroutine(CoroutineUtils.WaitSeconds(30f, () =>
        {
            player.animator.SetTrigger("dead_1");
            player.atkRange /= 4;
            return;
        }));
    }

    /// <summary>
    /// Toggles isDragon, turning animator layer 1 fully on or off, and broadcasts SKILL_BLOCK on
    /// entry and SKILL_UNBLOCK on exit.
    /// </summary>
    public void AnimationTransition()
    {
        if (isDragon == false)
        {
            isDragon = true;
            player.animator.SetLayerWeight(1, 1);
            EventManager.TriggerEvent(EventID.Player.SKILL_BLOCK);
        }
        else
        {
            isDragon = false;
            player.animator.SetLayerWeight(1, 0);
            EventManager.TriggerEvent(EventID.Player.SKILL_UNBLOCK);
        }
        // If the player is already dead when entering dragon form, Dead is called right away.
        if (player.isDead)
        {
            if (isDragon)
            {
                player.Dead();
            }
            return;
        }
        
    }
}
