/*
 * A pooled unit of the player's side, run as a four-state machine. OnObjectReuse rebuilds its
 * stats from soldierItemBase at Level() and puts it in Standing. Update then drives it each frame:
 * Standing aims at the opposing camp, Chasing steers navAgent toward the nearest collider on the
 * _nameLayerMask layer within 3 units, and a ray hit on the facing side switches to Attacking,
 * which sets animator triggers every atkSpeed seconds. The Trigger methods, called from animation
 * events, forward the hits to the IAttack component; OnAnimationStart and OnAnimationEnd stop the
 * unit from moving or retargeting mid-swing. Most timed effects keep a coroutine handle that
 * blocks a second copy, and Dead clears them all through ResetAllEffect.
 */
using UnityEngine;

/// <summary>
/// A unit of the player's side: it walks toward camp B, fights the monsters and towers it meets on
/// the way and strikes through animation events, as MonsterController does facing the other side.
/// </summary>
public class SoldierController : SoldierBase
{
    /// <summary>
    /// None holds the unit still once the game has ended, Standing looks for a target, Chasing
    /// moves toward it and Attacking strikes; every reuse starts in Standing.
    /// </summary>
    public enum State
    {
        None,
        Standing,
        Chasing,
        Attacking
    }

    [Header("___Components___")]
    public Animator animator;
    public PolyNavAgent navAgent;
    public BoxCollider2D boxCollider;
    public Transform rootMotion;
    public SoldierItemBase soldierItemBase;

    [Header("___Objects___")]
    public EnumID.SoldierID selfID;
    public State currentState;
    public LayerMask selfLayerMask;
    public string _nameLayerMask;
    public GameObject target;
    public MonsterBase monsterBase;
    public SoldierBase _soldierBase;
    public PVPController _pvpController;
    public int typeTarget = 0; //0 monster, 1 camB
    /// <summary>
    /// The point walked to when the target is a camp; CheckTarget puts it 1 unit left of camp B and
    /// up to 1.4 units below it.
    /// </summary>
    public Vector2 goal;
    [HideInInspector] public string selfTag;

    [Header("___Properties___")]
    public float currentHp = 0f;
    public float hp;
    public int atkMin;
    public int atkMax;
    public int armor;
    /// <summary>
    /// Rewritten every frame in Update from rangeNormal or rangeSkill, so a value assigned here
    /// from outside lasts only one frame.
    /// </summary>
    public float atkRange;
    public float atkSpeed;
    public float moveSpeed;
    public float cdSkill;
    public float rangeSkill;
    public float rangeNormal;
    public int levelPVP;

    [Header("___Others___")]
    public bool isEnemy;
    public bool isGodFire;
    public bool isSpecialAtk;
    public bool isAnimationRunning;
    public bool hasTarget = false;
    [HideInInspector] public bool isFacing;
    private bool isSilent;
    /// <summary>
    /// Ray spacing divides by totalVerticalRays - 1, so this must stay above 1; with 3 there are
    /// two gaps.
    /// </summary>
    private int totalVerticalRays = 3;
    private float timeElapsed = 0f;
    /// <summary>
    /// Starts at 3, so on the very first Attacking frame a unit with atkSpeed under 3 strikes at
    /// once; OnObjectReuse does not reset it.
    /// </summary>
    private float timeUpdate = 3f;
    private float timeRefreshFinding = 0f;
    private float verticalDistanceBetweenRays;
    private RaycastHit2D raycastHit;

    public override event System.Action OnKilled;

    private GameObject objPoison;
    private GameObject objDamage;
    private GameObject objBuffDef;
    private GameObject objStun;
    private GameObject objSlow;

    private Coroutine ctPush;
    private Coroutine ctSlow;
    private Coroutine ctPoison;
    private Coroutine ctDamage;
    private Coroutine ctBuffDef;
    private Coroutine ctStun;
    private Coroutine ctSilent;
    private Coroutine ctArmorBreaking;
    private Coroutine ctRecoverHp;
    private Coroutine ctSpeedUp;
    private Coroutine ctImportal;
    /// <summary>
    /// A non-null handle means that effect is running; each effect method returns early while its
    /// handle is set, so repeat calls neither stack nor extend the duration.
    /// </summary>
    private Coroutine ctLifeSteal;

    /// <summary>
    /// The level the player has reached, raised to mission 20's level while it holds; an enemy PVP
    /// unit's levelPVP.
    /// </summary>
    private int Level()
    {
        // Example: stored level 3, mission 20 not yet done, and a Package2 mission with LvlSoldier
        // 5 gives level 5; once mission 20 is done the stored 3 is used.
        int level = isEnemy ? levelPVP : GameStatic.getSoldierPref((int)selfID).Level;
        if (!isEnemy && !gameManager.GetMissionStatus(20))
        {
            foreach (BaseMissionType mission in gameManager.GetMissionType(GameStatic.curStageNum).Package2)
            {
                level = Mathf.Max(level, mission.LvlSoldier);
            }
        }
        return level;
    }

    /// <summary>
    /// Runs each time the unit leaves the pool: stats from its data at its level, then a fresh
    /// start from Standing.
    /// </summary>
    public override void OnObjectReuse()
    {
        gameManager = GameManager.Instance;
        _pvpController = FindObjectOfType<PVPController>();

        int level = Level();
        // Chained assignment: current and maximum health both start at the formula value.
        this.currentHp =
        this.hp = Formula.CalcHpSoldier(soldierItemBase.baseHp, level);
        this.atkMin = Formula.CalcMinAtkSoldier(soldierItemBase.baseAtk, level);
        this.atkMax = Formula.CalcMaxAtkSoldier(soldierItemBase.baseAtk, level);
        this.armor = Formula.CalcArmorSoldier(soldierItemBase.baseArmor, level);

        // rangeNormal keeps the base range because Update overwrites atkRange every frame.
        this.atkRange = this.rangeNormal = soldierItemBase.atkRange;
        this.rangeSkill = soldierItemBase.rangeSkill;
        this.atkSpeed = soldierItemBase.atkSpeed;
        this.moveSpeed = soldierItemBase.moveSpeed;
        this.cdSkill = soldierItemBase.cdSkill;

        // Undoes any speed left at 0 by Stun or changed by Slow or SpeedUp in the previous life;
        // maxSpeed on the next line does the same for the agent.
        animator.speed = 1;
        navAgent.maxSpeed = moveSpeed;
        navAgent.mass = 20;
        navAgent.stoppingDistance = 0.01f;
        navAgent.slowingDistance = 0f;
        navAgent.accelerationRate = 2f;
        navAgent.decelerationRate = 0f;
        navAgent.repath = false;
        navAgent.restrict = false;
        navAgent.closerPointOnInvalid = true;
        navAgent.debugPath = false;

        // The skill cooldown counts again from zero for each new use.
        timeElapsed = 0f;
        isDead = false;
        isFacing = false;
        isSilent = false;
        isGodFire = false;
        hasTarget = false;
        isAnimationRunning = false;
        isImmortal = false;
        isLifeSteal = false;
        boxCollider.enabled = true;
        rootMotion.localScale = Vector3.one;
        target = null;
        monsterBase = null;
        _soldierBase = null;
        currentState = State.Standing;
    }

    private void Awake()
    {
        // Each reference is looked up on this object once, so the health, attack and effect logic
        // can live in other components.
        iReusable = GetComponent<IReusable>();
        iAttack = GetComponent<IAttack>();
        iHealth = GetComponent<IHealth>();
        iDeath = GetComponent<IDeath>();
        iEffect = GetComponent<IEffect>();
    }

    private void Start()
    {
        selfTransform = transform;
        selfTag = gameObject.tag;
        // Uses the scale at Start, so ray spacing and useableHeight do not follow later scale
        // changes.
        calculateDistanceBetweenRays();
    }

    private void OnEnable()
    {
        // Registered on enable and removed on disable, so parked pool copies hear no end-of-game
        // event and no handler is attached twice across reuses.
        EventManager.RegisterListener(EventID.GameState.END, GameEnded);
        navAgent.OnDestinationReached += OnDestinationReached;
    }

    private void OnDisable()
    {
        EventManager.RemoveListener(EventID.GameState.END, GameEnded);
        navAgent.OnDestinationReached -= OnDestinationReached;
    }

    void GameEnded(EventParam param)
    {
        // A null payload leaves the state as it is.
        if (param != null)
        {
            currentState = State.None;
        }
    }

    private void OnAnimationStart()
    {
        isAnimationRunning = true;
    }

    /// <summary>
    /// Called from an animation event; the skill cooldown counts from the end of each attack.
    /// </summary>
    public void OnAnimationEnd()
    {
        isAnimationRunning = false;
        timeElapsed = 0f;
    }

    private void Update()
    {
        // -1 means the battle is still running; any other value parks the unit every frame.
        if (GameStatic.IsWinOrLose != -1)
        {
            NoneState();
            return;
        }
        if (isDead) return;

        // After cdSkill the skill range replaces the normal one, unless the unit is silenced.
        timeElapsed += Time.deltaTime;
        // timeElapsed is reset when an attack animation ends, so the skill range only opens after
        // cdSkill seconds without a finished attack; with cdSkill 5 the unit reaches the skill
        // range 5 s after its last swing.
        if (timeElapsed > cdSkill && rangeSkill > 0f && !isSilent)
        {
            atkRange = rangeSkill;
            isSpecialAtk = true;
        }
        else
        {
            atkRange = rangeNormal;
        }

        switch (currentState)
        {
            case State.None:
                NoneState();
                break;
            case State.Standing:
                StandingState();
                break;
            case State.Chasing:
                ChasingState();
                break;
            case State.Attacking:
                AttackingState();
                break;
        }
    }

    private void NullTarget()
    {
        hasTarget = false;
        target = null;
        monsterBase = null;
        _soldierBase = null;
        // Halts the agent so the unit does not keep walking to the dropped target's last position.
        navAgent.Stop();
        currentState = State.Standing;
    }

    /// <summary>
    /// Gives up a target that is more than twice atkRange away horizontally.
    /// </summary>
    private void OnDestinationReached()
    {
        if (target)
        {
            // typeTarget 0 measures to the unit, 1 to the camp goal point; with atkRange 1.5
            // anything beyond 3 horizontal units is dropped.
            if (MathUtils.GetDistanceX(selfTransform.position, typeTarget == 0 ? target.transform.position : (Vector3)goal) > (atkRange * 2))
            {
                NullTarget();
            }
        }
    }

    /// <summary>
    /// Only rootMotion is mirrored; isFacing true means the unit faces -x.
    /// </summary>
    private void Flip()
    {
        // The whole object's scale stays positive, so colliders and children outside rootMotion
        // keep their orientation.
        isFacing = !isFacing;
        Vector3 scale = rootMotion.localScale;
        scale.x *= -1;
        rootMotion.localScale = scale;
    }

    /// <summary>
    /// The dead trigger and the disabled collider stop further targeting; the unit's summon button
    /// hears its id and lowers its price again.
    /// </summary>
    public virtual void Dead()
    {
        SoundManager.Play("DeadSFX");
        animator.speed = 1;
        isDead = true;
        target = null;
        monsterBase = null;
        _soldierBase = null;
        boxCollider.enabled = false;
        animator.SetTrigger("dead");
        // A destination at its own position stops the agent during the death animation.
        navAgent.SetDestination(selfTransform.position);

        // Removing it from the manager's lists and the minimap keeps other code from targeting or
        // drawing a dead unit.
        gameManager.listCampA.Remove(gameObject);
        gameManager.listPVPEnemy.Remove(gameObject);
        gameManager.minimapController.RemoveObjectInMap(gameObject);

        // Raised before the effects are cleared, so attackers subscribed through CheckTarget drop
        // this unit while it is still in its death state.
        OnKilled?.Invoke();
        ResetAllEffect();
        // Fired with the unit's own id as the event.
        EventManager.TriggerEvent(selfID);
    }

    /// <summary>
    /// Rays from the feet upward, atkRange long, toward the facing side, on the target layer.
    /// </summary>
    private bool RaycastChecking()
    {
        bool isHit = false;
        // isFacing false looks toward +x, true toward -x, matching Flip.
        Vector2 direction = !isFacing ? Vector2.right : -Vector2.right;
        for (int i = 0; i < totalVerticalRays; i++)
        {
            // Rays start at the feet and climb one spacing each; with three rays the top one is a
            // full collider height above the feet.
            Vector2 rayOriginPoint = new Vector2(selfTransform.position.x, selfTransform.position.y + (i * verticalDistanceBetweenRays));
            // Only the layer named by _nameLayerMask counts, so the same code finds monsters or,
            // in PVP, the other side's units.
            raycastHit = Physics2D.Raycast(rayOriginPoint, direction, atkRange, 1 << LayerMask.NameToLayer(_nameLayerMask));
            if (raycastHit)
            {
                isHit = true;
                break;
            }
        }
        return isHit;
    }

    /// <summary>
    /// The default goal is the other side's camp (camp B, camp A for an enemy PVP unit); skipped
    /// during an animation so an attack keeps its target.
    /// </summary>
    public virtual void TargetFinding()
    {
        if (!hasTarget && !isAnimationRunning)
        {
            // An enemy PVP unit marches on camp A, the player's own camp.
            target = isEnemy ? gameManager._campA : gameManager._campB;
            monsterBase = target.GetComponent<MonsterBase>();
            goal = isEnemy ? gameManager.campAPos : gameManager.campBPos;
            typeTarget = 1;
            currentState = State.Chasing;
        }
    }

    public virtual void SetUpTagPVP()
    {
    }

    private void NoneState()
    {
        animator.SetBool("run", false);
        // Pointing the agent at its own position keeps it still without clearing state.
        navAgent.SetDestination(selfTransform.position);
    }

    private void StandingState()
    {
        navAgent.Stop();
        animator.SetBool("run", false);
        TargetFinding();
    }

    /// <summary>
    /// Keeps the nearest collider; camp B gets a goal point of its own in front of it.
    /// </summary>
    private void CheckTarget(Collider2D[] listTarget)
    {
        // Precondition: listTarget is not empty; ChasingState only calls this after checking its
        // length.
        target = listTarget[0].gameObject;
        float dist = Vector2.Distance(transform.position, listTarget[0].transform.position);
        for (int i = 0; i < listTarget.Length; i++)
        {
            if (Vector2.Distance(transform.position, listTarget[i].transform.position) < dist)
            {
                target = listTarget[i].gameObject;
                dist = Vector2.Distance(transform.position, listTarget[i].transform.position);
            }
        }

        // Camp B is reached at goal rather than at its centre, so several units spread along its
        // front.
        if (target.CompareTag("CampB"))
        {
            typeTarget = 1;
            goal = target.transform.position + new Vector3(-1f, Random.Range(-1.4f, 0.0f));
        }
        else
        {
            typeTarget = 0;
        }

        // PVP targets are SoldierBase units, otherwise MonsterBase; a target with neither
        // component gets no death handler.
        if (GameStatic.isPVPMode)
        {
            _soldierBase = target.GetComponent<SoldierBase>();
            if (_soldierBase != null)
            {
                // Unsubscribing first keeps the handler attached once, since the same target is
                // picked again every Chasing frame.
                _soldierBase.OnKilled -= OnTargetDeath;
                _soldierBase.OnKilled += OnTargetDeath;
            }
        }
        else
        {
            monsterBase = target.GetComponent<MonsterBase>();
            if (monsterBase != null)
            {
                monsterBase.OnKilled -= OnTargetDeath;
                monsterBase.OnKilled += OnTargetDeath;
            }
        }
    }

    private void ChasingState()
    {
        // While a swing plays, the unit neither moves nor retargets, so the animation event still
        // hits the unit it was aimed at.
        if (isAnimationRunning) return;

        if (target == null)
        {
            currentState = State.Standing;
            return;
        }

        animator.SetBool("run", true);

        // A fixed 3-unit search circle, wider or narrower than atkRange depending on the unit.
        Collider2D[] listTarget = Physics2D.OverlapCircleAll(transform.position, 3f, 1 << LayerMask.NameToLayer(_nameLayerMask));
        if (listTarget.Length > 0)
        {
            CheckTarget(listTarget);
            // The destination is re-aimed every frame because the target moves.
            navAgent.SetDestination(typeTarget == 0 ? (Vector2)target.transform.position : goal);
        }
        else if (!navAgent.hasPath)
        {
            // With nothing nearby, a new path to goal is only requested once the old one is
            // finished.
            navAgent.SetDestination(goal);
        }

        // A zero x direction leaves the facing unchanged.
        if (navAgent.movingDirection.x < 0f && !isFacing)
        {
            Flip();
        }
        else if (navAgent.movingDirection.x > 0f && isFacing)
        {
            Flip();
        }

        if (!hasTarget)
        {
            if (RaycastChecking())
            {
                hasTarget = true;
                navAgent.Stop();
                currentState = State.Attacking;
            }
            else
            {
                // After 3 s of chasing without a ray hit the unit heads for camp B again.
                timeRefreshFinding += Time.deltaTime;
                if (timeRefreshFinding > 3f)
                {
                    // Resetting the timer and the target here makes TargetFinding, which skips
                    // while hasTarget is set, pick the camp again.
                    timeRefreshFinding = 0;
                    target = null;
                    monsterBase = null;
                    _soldierBase = null;
                    TargetFinding();
                }
            }
        }
    }

    /// <summary>
    /// Stays until the ray loses the target or it drifts more than twice atkRange away; strikes
    /// every atkSpeed seconds, with the skill once its cooldown has passed.
    /// </summary>
    private void AttackingState()
    {
        if (isAnimationRunning) return;

        if (target == null)
        {
            currentState = State.Standing;
            return;
        }

        // Faces the target directly, not the agent's direction, since the agent is stopped while
        // attacking.
        if (target.transform.position.x < transform.position.x && !isFacing)
        {
            Flip();
        }
        else if (target.transform.position.x > transform.position.x && isFacing)
        {
            Flip();
        }

        animator.SetBool("run", false);

        // NullTarget clears target, so the target check below skips the strike in the same frame.
        if (!RaycastChecking() ||
            MathUtils.GetDistanceX(selfTransform.position, typeTarget == 0 ? target.transform.position : (Vector3)goal) > (atkRange * 2))
        {
            NullTarget();
        }

        timeUpdate += Time.deltaTime;
        if (timeUpdate > atkSpeed && target != null)
        {
            timeUpdate = 0f;
            // A normal attack when the unit has no skill (cdSkill 0 or less), its cooldown has not
            // passed, or it is silenced.
            if (cdSkill <= 0f || timeElapsed < cdSkill || isSilent)
            {
                isSpecialAtk = false;
                ManualAttack();
            }
            else
            {
                isSpecialAtk = true;
                SpecialAttack();
            }
        }
    }

    /// <summary>
    /// Sets the attack trigger; damage comes from the animation events. Units with a ranged and a
    /// close attack pick by distance, others draw one of their two attacks.
    /// </summary>
    private void ManualAttack()
    {
        // Far means beyond a fifth of the range; with atkRange 2 anything farther than 0.4
        // horizontal units picks the ranged animation.
        bool far = MathUtils.GetDistanceX(selfTransform.position, target.transform.position) > atkRange * 0.2f;
        switch (selfID)
        {
            case EnumID.SoldierID.ID_51005:
            case EnumID.SoldierID.ID_51006:
            case EnumID.SoldierID.ID_51007:
            case EnumID.SoldierID.ID_61003:
                animator.SetTrigger(far ? "atk1" : "atk2");
                break;
            case EnumID.SoldierID.ID_52004:
            case EnumID.SoldierID.ID_52005:
            case EnumID.SoldierID.ID_52006:
            case EnumID.SoldierID.ID_52007:
            case EnumID.SoldierID.ID_52008:
            case EnumID.SoldierID.ID_53005:
            case EnumID.SoldierID.ID_53006:
            case EnumID.SoldierID.ID_53007:
            case EnumID.SoldierID.ID_53008:
            case EnumID.SoldierID.ID_62004:
            case EnumID.SoldierID.ID_63002:
                animator.SetTrigger(far ? "atk2" : "atk1");
                break;
            case EnumID.SoldierID.ID_61005:
                // Random.Range(0, 100) yields 0 to 99, and only 51 to 99 pass, so atk1 plays 49%
                // of the time and atk2 51%.
                animator.SetTrigger(isGodFire ? "atk3" : (Random.Range(0, 100) > 50 ? "atk1" : "atk2"));
                break;
            case EnumID.SoldierID.ID_53002:
            case EnumID.SoldierID.ID_53003:
            case EnumID.SoldierID.ID_53004:
            case EnumID.SoldierID.ID_61001:
            case EnumID.SoldierID.ID_61002:
            case EnumID.SoldierID.ID_61004:
            case EnumID.SoldierID.ID_62002:
            case EnumID.SoldierID.ID_62005:
            case EnumID.SoldierID.ID_62008:
            case EnumID.SoldierID.ID_63001:
            case EnumID.SoldierID.ID_63003:
            case EnumID.SoldierID.ID_63004:
                // Same split: atk1 49%, atk2 51%.
                animator.SetTrigger(Random.Range(0, 100) > 50 ? "atk1" : "atk2");
                break;
            default:
                animator.SetTrigger("atk1");
                break;
        }
    }

    /// <summary>
    /// The skill of the units that cast theirs on a cooldown; 61002 and 62003 cast on low health
    /// (SoldierHealth), the rest attack normally.
    /// </summary>
    private void SpecialAttack()
    {
        switch (selfID)
        {
            case EnumID.SoldierID.ID_61001:
            case EnumID.SoldierID.ID_61003:
            case EnumID.SoldierID.ID_61004:
            case EnumID.SoldierID.ID_61005:
            case EnumID.SoldierID.ID_62001:
            case EnumID.SoldierID.ID_62002:
            case EnumID.SoldierID.ID_62004:
            case EnumID.SoldierID.ID_62005:
            case EnumID.SoldierID.ID_62007:
            case EnumID.SoldierID.ID_63001:
            case EnumID.SoldierID.ID_63002:
            case EnumID.SoldierID.ID_63003:
            case EnumID.SoldierID.ID_63004:
            case EnumID.SoldierID.ID_63005:
                // The skill damage itself comes from TriggerSkill1 when the animation reaches its
                // event.
                animator.SetTrigger("skill1");
                break;
            default:
                ManualAttack();
                break;
        }
    }

    private void TriggerAttack1()
    {
        // The hit itself is done by the IAttack component; these handlers only add the sound.
        iAttack.Attack1();
        SoundManager.Play("MeleeAttackSFX");
    }

    private void TriggerAttack2()
    {
        iAttack.Attack2();
        SoundManager.Play("MeleeAttackSFX");
    }

    private void TriggerAttack3()
    {
        iAttack.Attack3();
        SoundManager.Play("MeleeAttackSFX");
    }

    private void TriggerSkill1()
    {
        iAttack.Skill1();
    }

    /// <summary>
    /// Called at the end of the death animation: a pooled unit goes back to its pool.
    /// </summary>
    protected virtual void EventDeadComplete(int hasPool)
    {
        // The int comes from the animation event: 1 returns the unit through Destroy(), any other
        // value destroys the GameObject.
        if (hasPool == 1)
        {
            Destroy();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void OnTargetDeath()
    {
        // Going back to Standing makes the next Update choose a new target through TargetFinding.
        target = null;
        monsterBase = null;
        _soldierBase = null;
        hasTarget = false;
        currentState = State.Standing;
    }

    /// <summary>
    /// Drops the current target, e.g. one just hypnotized, and looks again from Standing.
    /// </summary>
    public void FindNewTarget()
    {
        OnTargetDeath();
    }

    private void calculateDistanceBetweenRays()
    {
        // Example: collider height 1 at scale 1 gives rays 0.5 apart and a useableHeight of 2,
        // which also sizes the poison effect.
        float colliderUsableHeight = boxCollider.size.y * Mathf.Abs(transform.localScale.y);
        float colliderUsableWidth = boxCollider.size.x * Mathf.Abs(transform.localScale.x);

        useableHeight = colliderUsableHeight * 2f;
        useableWidth = colliderUsableWidth * 2f;
        verticalDistanceBetweenRays = colliderUsableHeight / (totalVerticalRays - 1);
    }

    public override Vector2 centerPoint
    {
        get
        {
            // One ray spacing above the feet, halfway up the collider when three rays are used.
            return new Vector2(selfTransform.position.x, selfTransform.position.y + verticalDistanceBetweenRays);
        }
    }

    #region Effects
    /// <summary>
    /// Halves animation and move speed for 3 s.
    /// </summary>
    public override void Slow()
    {
        if (ctSlow != null || isDead) return;

        // The restore step multiplies back rather than writing fixed values, so it undoes only its
        // own halving.
        animator.speed /= 2;
        navAgent.maxSpeed /= 2;
        objSlow = gameManager.addSlowEffect(selfTransform);
        ctSlow = StartCoroutine(CoroutineUtils.WaitSeconds(3f, () =>
        {
            animator.speed *= 2;
            navAgent.maxSpeed *= 2;
            ctSlow = null;
            objSlow.GetComponent<IReusable>().Destroy();
            objSlow = null;
        }));
    }

    /// <summary>
    /// Slides 1 unit over 0.5 s, toward -x when isDir is set, then runs onComplete.
    /// </summary>
    private void Push(bool isDir, System.Action onComplete)
    {
        if (ctPush != null || isDead) return;
        // The start is captured once and the offset set absolutely, so the slide is exactly 1 unit
        // whatever the frame rate.
        Vector3 originPos = transform.position;
        ctPush = StartCoroutine(CoroutineUtils.Lerp(0.5f, 0f, 1f, (value) =>
        {
            transform.position = originPos + new Vector3(isDir ? -value : value, 0f, 0f);
        }, () =>
        {
            ctPush = null;
            onComplete();
        }));
    }

    public override void PushAndSlow(bool isDir)
    {
        // Slow starts only after the slide ends, and only if no push was already running.
        Push(isDir, Slow);
    }

    public override void PushAndStun(float time, bool isDir)
    {
        Push(isDir, () => Stun(time));
    }

    /// <summary>
    /// Stops motion and animation for time, then restores speed 1 and the base move speed.
    /// </summary>
    public override void Stun(float time)
    {
        if (ctStun != null || isDead) return;
        // The stun marker sits 0.5 units above the unit's origin.
        objStun = gameManager.addStunEffect(new Vector3(0f, 0.5f, 0f), selfTransform);

        animator.speed = 0;
        navAgent.maxSpeed = 0f;

        ctStun = StartCoroutine(CoroutineUtils.WaitSeconds(time, () =>
        {
            animator.speed = 1;
            // Restores the base moveSpeed, not whatever speed the agent had before the stun.
            navAgent.maxSpeed = moveSpeed;
            objStun.GetComponent<IReusable>().Destroy();
            objStun = null;
            ctStun = null;
        }));
    }

    public override void Lock(float time)
    {
        // Lock shares Stun's handle, so a running stun also blocks a lock.
        Stun(time);
    }

    /// <summary>
    /// No skill for time.
    /// </summary>
    public override void Silent(float time)
    {
        if (ctSilent != null || isDead) return;
        isSilent = true;
        ctSilent = StartCoroutine(CoroutineUtils.WaitSeconds(time, () =>
        {
            isSilent = false;
            ctSilent = null;
        }));
    }

    /// <summary>
    /// Armor is halved for time, then the saved value is written back.
    /// </summary>
    public override void ArmorBreaking(float time)
    {
        if (isDead || ctArmorBreaking != null) return;
        if (armor <= 0) return;

        // Integer halving: armor 15 becomes 7 for the duration, then exactly 15 again.
        int savedArmor = armor;
        armor = savedArmor / 2;
        ctArmorBreaking = StartCoroutine(CoroutineUtils.WaitSeconds(time, () =>
        {
            armor = savedArmor;
            ctArmorBreaking = null;
        }));
    }

    /// <summary>
    /// Deals health every 0.2 s for 3 s.
    /// </summary>
    public override void Poison(float health)
    {
        if (ctPoison != null || isDead) return;
        // Parented so the effect follows the unit, and scaled by useableHeight to match its size.
        objPoison = PoolManager.instance.ReuseObject(gameManager.effectPoison, selfTransform.position, Quaternion.identity);
        objPoison.transform.parent = selfTransform;
        objPoison.transform.localScale = new Vector3(useableHeight, useableHeight, 1f);
        ctPoison = StartCoroutine(CoroutineUtils.Blink(3f, 0.2f, (result) =>
        {
            if (!isDead)
            {
                iHealth.ApplyDamage(health);
            }
        }, () =>
        {
            ctPoison = null;
            objPoison.GetComponent<IReusable>().Destroy();
            objPoison = null;
        }));
    }

    /// <summary>
    /// The castle's mist adds armor for time.
    /// </summary>
    public override void Mist(int armor, float time)
    {
        if (isDead) return;
        this.armor += armor;
        // Untracked, so each call adds its own bonus and removes exactly that amount when its time
        // runs out.
        StartCoroutine(CoroutineUtils.WaitSeconds(time, () => this.armor -= armor));
    }

    /// <summary>
    /// Adds hp every rate seconds for time seconds.
    /// </summary>
    public override void RecoverHp(float time, float rate, int hp)
    {
        if (ctRecoverHp != null || isDead) return;
        isRecoverHp = true;
        ctRecoverHp = StartCoroutine(CoroutineUtils.Blink(time, rate, (result) =>
        {
            if (!isDead)
            {
                iHealth.AdditionHealth(hp);
            }
        }, () =>
        {
            isRecoverHp = false;
            ctRecoverHp = null;
        }));
    }

    /// <summary>
    /// Doubles move and animation speed for 10 s.
    /// </summary>
    public override void SpeedUp()
    {
        if (ctSpeedUp != null || isDead) return;
        animator.speed *= 2;
        navAgent.maxSpeed *= 2;
        ctSpeedUp = StartCoroutine(CoroutineUtils.WaitSeconds(10f, () =>
        {
            animator.speed /= 2;
            navAgent.maxSpeed /= 2;
            ctSpeedUp = null;
        }));
    }

    public override void Wrath()
    {
        // 50% more attack for 10 s; blocked while another damage buff runs.
        IncreaseDamage(50f, 10f);
    }

    public override void BuffDragon(float time)
    {
        // 30% more armor for time; blocked while another defence buff runs.
        IncreaseDef(30f, time);
    }

    public override void LifeSteal()
    {
        if (ctLifeSteal != null || isDead) return;
        isLifeSteal = true;
        ctLifeSteal = StartCoroutine(CoroutineUtils.WaitSeconds(10f, () =>
        {
            isLifeSteal = false;
            ctLifeSteal = null;
        }));
    }

    /// <summary>
    /// SoldierHealth ignores every hit while isImmortal is set.
    /// </summary>
    public override void Immortal(float time)
    {
        if (ctImportal != null || isDead) return;
        isImmortal = true;
        ctImportal = StartCoroutine(CoroutineUtils.WaitSeconds(time, () =>
        {
            isImmortal = false;
            ctImportal = null;
        }));
    }

    /// <summary>
    /// percent on a 0–100 scale; expiry recomputes the attack from the formula.
    /// </summary>
    public override void IncreaseDamage(float percent, float time)
    {
        if (ctDamage != null || isDead) return;
        objDamage = gameManager.addDamageEffect(Vector3.zero, selfTransform);
        // Example: atkMin 20 and percent 50 give 20 + 10 = 30.
        atkMin += Mathf.RoundToInt(atkMin * (percent / 100));
        atkMax += Mathf.RoundToInt(atkMax * (percent / 100));
        ctDamage = StartCoroutine(CoroutineUtils.WaitSeconds(time, () =>
        {
            // The attack is recomputed rather than reduced, so it lands back on the reuse value
            // even if rounding changed the sum.
            int level = Level();
            atkMin = Formula.CalcMinAtkSoldier(soldierItemBase.baseAtk, level);
            atkMax = Formula.CalcMaxAtkSoldier(soldierItemBase.baseAtk, level);
            objDamage.GetComponent<IReusable>().Destroy();
            objDamage = null;
            ctDamage = null;
        }));
    }

    public override void IncreaseDef(float percent, float time)
    {
        if (ctBuffDef != null || isDead) return;
        objBuffDef = gameManager.addDeffEffect(new Vector2(0f, 0.75f), selfTransform);
        // The bonus is truncated and kept, so the same amount comes off: armor 15 at 30% gains 4
        // and later loses 4.
        int bonus = (int)(armor * (percent / 100));
        armor += bonus;
        ctBuffDef = StartCoroutine(CoroutineUtils.WaitSeconds(time, () =>
        {
            armor -= bonus;
            objBuffDef.GetComponent<IReusable>().Destroy();
            objBuffDef = null;
            ctBuffDef = null;
        }));
    }

    /// <summary>
    /// Stops every running effect and returns its effect object, so none survives into the next
    /// pooled use.
    /// </summary>
    public void ResetAllEffect()
    {
        // Stopped coroutines never run their restore steps; OnObjectReuse rewrites speed, armor
        // and attack on the next use instead.
        foreach (GameObject obj in new[] { objPoison, objDamage, objBuffDef, objStun, objSlow })
        {
            if (obj != null)
            {
                obj.GetComponent<IReusable>().Destroy();
            }
        }
        // Clearing the handles lets every effect start again after reuse.
        objPoison = objDamage = objBuffDef = objStun = objSlow = null;
        foreach (Coroutine ct in new[] { ctPush, ctSlow, ctPoison, ctDamage, ctBuffDef, ctStun, ctSilent, ctArmorBreaking, ctRecoverHp, ctSpeedUp, ctImportal, ctLifeSteal })
        {
            if (ct != null)
            {
                StopCoroutine(ct);
            }
        }
        ctPush = ctSlow = ctPoison = ctDamage = ctBuffDef = ctStun = ctSilent = ctArmorBreaking = ctRecoverHp = ctSpeedUp = ctImportal = ctLifeSteal = null;
    }
    #endregion
}
