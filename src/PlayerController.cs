/*
 * Drives the player's hero, or the opponent's hero in PVP when isEnemy is set, as a per-frame
 * state machine. Standing searches for the nearest enemy, Chasing walks to it or to a tapped
 * point, Attacking starts swings while a ray still reaches a target, and None holds him once the
 * battle is decided. Animation events set isAnimationRunning and call the Trigger methods, which
 * hand hits and skills to the IAttack component, so the states wait while an animation plays.
 * Effects run as coroutines whose handles allow one of each kind at a time; Dead clears them and
 * OnObjectReuse rebuilds every stat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// The hero: he fights the nearest enemy within lookRange, walks where the player taps the map,
/// casts the skill picked on a skill button and reports his health to the HUD. Attacks and skills
/// land through animation events, as MonsterController's do.
/// </summary>
public class PlayerController : SoldierBase
{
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
    public Transform centerPivot;
    public HeroItemBase heroItemBase;

    [Header("___Objects___")]
    public EnumID.PlayerID selfID;
    public State currentState;
    /// <summary>
    /// The layers the hero's bullets hit.
    /// </summary>
    public LayerMask layerMask;
    /// <summary>
    /// The layers the hero aims at.
    /// </summary>
    public LayerMask targetLayerMask;
    public GameObject target;
    public MonsterBase monsterBase;
    public SoldierBase _soldierBase;
    public PVPController _pvpController;
    public SkillItemBase[] skillable;
    public List<GameObject> summoners = new List<GameObject>();
    public int typeTarget = 0; //0 monster, 1 camB
    public Vector2 goal;

    [Header("___Properties___")]
    public float CurrentHp;
    public float hp;
    public int atk;
    public int atkMin;
    public int atkMax;
    public int def;
    public float atkRange;
    public float atkSpeed;
    public float lookRange;
    public float moveSpeed;
    public int levelPVP;

    [Header("___Others___")]
    public bool isEnemy;
    public bool isAnimationRunning;
    [HideInInspector] public bool isFacing;
    [HideInInspector] public float verticalDistanceBetweenRays;
    private bool isSilent;
    private bool isMoveOrder;
    private int totalVerticalRays = 3;
    /// <summary>
    /// Starts at 3 so that, for an atkSpeed below 3, the first frame in Attacking already exceeds
    /// it and strikes at once; e.g. with atkSpeed 1.2 the timer then restarts from 0 and the next
    /// strike comes 1.2 s later.
    /// </summary>
    private float timeUpdate = 3f;
    /// <summary>
    /// Skill 1-4 waiting to be cast, or 0 when none; skillAction is the picking button's callback,
    /// handed the cooldown when the cast starts.
    /// </summary>
    private int skillType;
    private Action<int> skillAction;
    private CameraManager cameraManager;

    public override event Action OnKilled;

    private GameObject objPoison;
    private GameObject objStun;
    private GameObject objSlow;
    private GameObject objDamage;
    private GameObject objBuffDef;

    /// <summary>
    /// Each handle is non-null while its effect runs, and that is what makes a second call of the
    /// same kind return early.
    /// </summary>
    private Coroutine ctPush;
    private Coroutine ctSlow;
    private Coroutine ctPoison;
    private Coroutine ctStun;
    private Coroutine ctSilent;
    private Coroutine ctArmorBreaking;
    private Coroutine ctRecoverHp;
    private Coroutine ctImportal;
    private Coroutine ctLifeSteal;
    private Coroutine ctDamage;
    private Coroutine ctBuffDef;
    private Coroutine ctDefense;

    /// <summary>
    /// Runs at each spawn and revive: stats from the hero's data at his level, full health shown on
    /// the HUD and the skill buttons made ready (Player.ACTIVE); an enemy PVP hero uses levelPVP
    /// and tells the HUD nothing.
    /// </summary>
    public override void OnObjectReuse()
    {
        gameManager = GameManager.Instance;
        _pvpController = FindObjectOfType<PVPController>();

        // Stats are recomputed from scratch at every reuse, which also undoes any buff or debuff
        // whose restoring coroutine was stopped by ResetAllEffect.
        int level = isEnemy ? levelPVP : GameStatic.getHeroPref((int)selfID).Level;
        CurrentHp = hp = Formula.CalcHpHero(heroItemBase.baseHp, heroItemBase.baseHpRatio, level);
        atk = Formula.CalcAtkHero(heroItemBase.baseAtk, heroItemBase.baseAtkRatio, level);
        atkMin = Formula.CalcAtkMinHero(heroItemBase.baseAtk, heroItemBase.baseAtkRatio, level);
        atkMax = Formula.CalcAtkMaxHero(heroItemBase.baseAtk, heroItemBase.baseAtkRatio, level);
        def = Formula.CalcArmorHero(heroItemBase.baseArmor, level);
        atkRange = heroItemBase.atkRange;
        atkSpeed = heroItemBase.atkSpeed;
        lookRange = heroItemBase.lookRange;
        moveSpeed = heroItemBase.moveSpeed;

        // Stun and Slow change these two speeds, so both go back to their base here.
        animator.speed = 1;
        navAgent.maxSpeed = moveSpeed;
        navAgent.stoppingDistance = 0.01f;
        navAgent.closerPointOnInvalid = true;

        isDead = false;
        isFacing = false;
        isSilent = false;
        isMoveOrder = false;
        isAnimationRunning = false;
        isImmortal = false;
        isLifeSteal = false;
        isReflect = false;
        boxCollider.enabled = true;
        rootMotion.localScale = Vector3.one;
        target = null;
        monsterBase = null;
        _soldierBase = null;
        skillType = 0;
        skillAction = null;
        currentState = State.Standing;

        if (!isEnemy)
        {
            EventManager.TriggerEvent(EventID.Player.ACTIVE);
            // Sends the current health and the maximum as an int, e.g. { 850.0, 850 } at spawn.
            EventManager.TriggerEvent(EventID.Player.HP_CHANGED, new object[] { CurrentHp, (int)hp });
        }
    }

    private void Awake()
    {
        // Cached once; the effect coroutines and Trigger methods work through these components of
        // the same object.
        iReusable = GetComponent<IReusable>();
        iAttack = GetComponent<IAttack>();
        iHealth = GetComponent<IHealth>();
        iDeath = GetComponent<IDeath>();
        iEffect = GetComponent<IEffect>();
    }

    private void Start()
    {
        // selfTransform is only set here, so the state methods that read it rely on Start having
        // run.
        selfTransform = transform;
        cameraManager = Camera.main.GetComponent<CameraManager>();
        calculateDistanceBetweenRays();
    }

    private void OnEnable()
    {
        // Paired with OnDisable so a pooled, inactive hero hears neither the battle's end nor
        // skill picks.
        EventManager.RegisterListener(EventID.GameState.END, GameEnded);
        EventManager.RegisterListener(EventID.Player.SKILL, OnSkill);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener(EventID.GameState.END, GameEnded);
        EventManager.RemoveListener(EventID.Player.SKILL, OnSkill);
    }

    void GameEnded(EventParam param)
    {
        // A null param leaves the state alone, but Update still halts the hero once IsWinOrLose is
        // set.
        if (param != null)
        {
            currentState = State.None;
        }
    }

    /// <summary>
    /// A skill button's pick: { "int": skill 1-4, "action": the button's cooldown }; null drops
    /// the pick, and an enemy PVP hero takes none. The skill is cast as soon as no other animation
    /// runs.
    /// </summary>
    private void OnSkill(EventParam param)
    {
        // Clearing both fields drops any pick not yet cast, so a null message cancels a pending
        // skill.
        if (param.data == null || isEnemy)
        {
            skillType = 0;
            skillAction = null;
            return;
        }
        Dictionary<string, object> data = (Dictionary<string, object>)param.data;
        // The casts throw InvalidCastException unless "int" holds an int and "action" an
        // Action<int>.
        skillType = (int)data["int"];
        skillAction = (Action<int>)data["action"];
    }

    private void CastSkill()
    {
        navAgent.Stop();
        // E.g. skillType 2 fires trigger skill2 and passes skillable[1].cooldown to the button, so
        // skillable needs at least as many entries as the highest skill number.
        animator.SetTrigger("skill" + skillType);
        skillAction(skillable[skillType - 1].cooldown);
        // Cleared so that a pick casts once; otherwise Update would fire it again on every frame
        // with no animation running.
        skillType = 0;
        skillAction = null;
    }

    private void OnAnimationStart()
    {
        // Set and cleared by animation events; while it is true, casting, target search, chasing
        // and attack timing all wait.
        isAnimationRunning = true;
    }

    public void OnAnimationEnd()
    {
        isAnimationRunning = false;
    }

    protected virtual void Update()
    {
        // Once the battle is decided, the hero is held in place every frame and nothing below
        // runs.
        if (GameStatic.IsWinOrLose != -1)
        {
            NoneState();
            return;
        }
        if (isDead) return;

        // A pending skill is kept, not dropped, while the hero is silenced or another animation
        // plays, and it casts on the first free frame.
        if (skillType > 0 && !isAnimationRunning && !isSilent)
        {
            CastSkill();
        }

        // A tap on the map that was neither a drag nor used by an item, a skill or the castle
        // sends the player's own hero there.
        if (!isEnemy && Input.GetMouseButtonUp(0) && !cameraManager.hasClick && !cameraManager.hasTouch && !cameraManager.hasDrag
            && !PointerUtils.IsPointerOverGameObject())
        {
            // ScreenToWorldPoint gives a Vector3, and its z is dropped by the conversion to
            // Vector2.
            MoveTo(Camera.main.ScreenToWorldPoint(Input.mousePosition));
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

    /// <summary>
    /// Drops the target and walks to the point; he looks for enemies again once there.
    /// </summary>
    private void MoveTo(Vector2 point)
    {
        // Dropping the target keeps ChasingState from resuming it; isMoveOrder makes Chasing
        // follow the path only and ignore enemies until arrival.
        NullTarget();
        goal = point;
        isMoveOrder = true;
        navAgent.SetDestination(goal);
        currentState = State.Chasing;
    }

    private void NullTarget()
    {
        target = null;
        monsterBase = null;
        _soldierBase = null;
        navAgent.Stop();
        currentState = State.Standing;
    }

    private void Flip()
    {
        // isFacing true means facing left: the root's x scale is negated, so 1 becomes -1 and
        // back.
        isFacing = !isFacing;
        Vector3 scale = rootMotion.localScale;
        scale.x *= -1;
        rootMotion.localScale = scale;
    }

    private void LookAt(float x)
    {
        // An x equal to the hero's own leaves the facing unchanged.
        if (x < selfTransform.position.x && !isFacing)
        {
            Flip();
        }
        else if (x > selfTransform.position.x && isFacing)
        {
            Flip();
        }
    }

    /// <summary>
    /// obj carries MonsterBase, or SoldierBase in PVP; its death frees the hero.
    /// </summary>
    public void TargetableObject(GameObject obj)
    {
        target = obj;
        if (GameStatic.isPVPMode)
        {
            _soldierBase = target.GetComponent<SoldierBase>();
            // Removing before adding keeps a single subscription when the same object is targeted
            // again, so OnTargetDeath runs once per death.
            _soldierBase.OnKilled -= OnTargetDeath;
            _soldierBase.OnKilled += OnTargetDeath;
        }
        else
        {
            monsterBase = target.GetComponent<MonsterBase>();
            monsterBase.OnKilled -= OnTargetDeath;
            monsterBase.OnKilled += OnTargetDeath;
        }
    }

    /// <summary>
    /// The nearest enemy within lookRange; camp B gets a goal point in front of it. An enemy PVP
    /// hero with none in range heads for camp A, as the opponent's soldiers do.
    /// </summary>
    public virtual void TargetFinding()
    {
        if (!isAnimationRunning)
        {
            // The search is skipped mid-animation so the target does not change while a strike or
            // skill plays.
            target = gameManager.FindClosestEnemyWithRange(gameObject, lookRange, isEnemy);
            if (target != null)
            {
                TargetableObject(target);
                if (target.CompareTag("CampB"))
                {
                    typeTarget = 1;
                    // A point left of camp B with a y offset between -1 and 0.4: camp B at (10, 2)
                    // gives x 9 and y between 1 and 2.4, and ChasingState walks there instead of
                    // to the camp's position.
                    goal = target.transform.position + new Vector3(-1f, Random.Range(-1f, 0.4f));
                }
                else
                {
                    typeTarget = 0;
                }
                currentState = State.Chasing;
            }
            else if (isEnemy)
            {
                // The state stays Standing, so the search runs again every frame while the hero
                // walks toward camp A.
                animator.SetBool("run", true);
                navAgent.SetDestination(gameManager.campAPos);
            }
        }
    }

    /// <summary>
    /// Rays from the feet upward, atkRange long, toward the facing side.
    /// </summary>
    public bool RaycastChecking()
    {
        Vector2 direction = !isFacing ? Vector2.right : -Vector2.right;
        for (int i = 0; i < totalVerticalRays; i++)
        {
            // Origins are at the feet and one and two ray spacings above; any hit on
            // targetLayerMask counts, even one that is not the current target.
            Vector2 rayOriginPoint = new Vector2(selfTransform.position.x, selfTransform.position.y + (i * verticalDistanceBetweenRays));
            // RaycastHit2D converts to true when the ray hit a collider.
            if (Physics2D.Raycast(rayOriginPoint, direction, atkRange, targetLayerMask))
            {
                return true;
            }
        }
        return false;
    }

    private void NoneState()
    {
        animator.SetBool("run", false);
        // Setting the destination to the current position halts the agent without changing the
        // state.
        navAgent.SetDestination(selfTransform.position);
    }

    private void StandingState()
    {
        navAgent.Stop();
        animator.SetBool("run", false);
        TargetFinding();
    }

    private void ChasingState()
    {
        if (isAnimationRunning) return;

        animator.SetBool("run", true);
        if (isMoveOrder)
        {
            LookAt(goal.x);
            // hasPath false means the agent arrived or found no path; either way the order ends
            // and the search resumes.
            if (!navAgent.hasPath)
            {
                isMoveOrder = false;
                currentState = State.Standing;
            }
            return;
        }

        // Unity's == treats a destroyed target as null; the target is also dropped beyond twice
        // lookRange, e.g. past 6 units for a lookRange of 3.
        if (target == null || Vector2.Distance(selfTransform.position, target.transform.position) > lookRange * 2)
        {
            NullTarget();
            return;
        }

        // typeTarget 1 heads for the goal point picked in TargetFinding, while 0 follows the
        // target as it moves.
        navAgent.SetDestination(typeTarget == 0 ? (Vector2)target.transform.position : goal);
        LookAt(target.transform.position.x);
        if (RaycastChecking())
        {
            navAgent.Stop();
            currentState = State.Attacking;
        }
    }

    /// <summary>
    /// Strikes every atkSpeed seconds with atk1, atk2 or atk3 by the hero's chances, until the
    /// ray loses the target.
    /// </summary>
    private void AttackingState()
    {
        if (isAnimationRunning) return;

        if (target == null)
        {
            currentState = State.Standing;
            return;
        }

        LookAt(target.transform.position.x);
        animator.SetBool("run", false);

        // With the target out of the rays' reach, the hero chases again rather than swing at
        // nothing.
        if (!RaycastChecking())
        {
            currentState = State.Chasing;
            return;
        }

        timeUpdate += Time.deltaTime;
        if (timeUpdate > atkSpeed)
        {
            timeUpdate = 0f;
            // Choose's result is shifted by one to name the trigger, so 0 gives atk1 and 2 gives
            // atk3.
            animator.SetTrigger("atk" + (RandomUtils.Choose(heroItemBase.chanceOfAtk1, heroItemBase.chanceOfAtk2, heroItemBase.chanceOfAtk3) + 1));
        }
    }

    /// <summary>
    /// Called by the attack animations' events; the IAttack component deals the damage.
    /// </summary>
    private void TriggerAttack1()
    {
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

    /// <summary>
    /// Skill triggers likewise come from the skillN animations started in CastSkill.
    /// </summary>
    private void TriggerSkill1()
    {
        iAttack.Skill1();
    }

    private void TriggerSkill2()
    {
        iAttack.Skill2();
    }

    private void TriggerSkill3()
    {
        iAttack.Skill3();
    }

    private void TriggerSkill4()
    {
        iAttack.Skill4();
    }

    /// <summary>
    /// The health (PlayerHealth) has already told the HUD, which starts the revive countdown; the
    /// skill buttons close (Player.DEAD).
    /// </summary>
    public void Dead()
    {
        SoundManager.Play("DeadSFX");
        // A stun leaves animator.speed at 0, which would freeze the death animation and keep
        // EventDeadComplete from ever running.
        animator.speed = 1;
        isDead = true;
        target = null;
        monsterBase = null;
        _soldierBase = null;
        skillType = 0;
        skillAction = null;
        boxCollider.enabled = false;
        animator.SetTrigger("dead");
        navAgent.SetDestination(selfTransform.position);

        // Removed from both lists so no enemy search finds the hero while he is dead.
        gameManager.listCampA.Remove(gameObject);
        gameManager.listPVPEnemy.Remove(gameObject);

        // Units targeting the hero drop him through this event, as he drops his own targets in
        // OnTargetDeath.
        OnKilled?.Invoke();
        ResetAllEffect();
        if (!isEnemy)
        {
            EventManager.TriggerEvent(EventID.Player.DEAD);
        }
    }

    /// <summary>
    /// Called at the end of the death animation: back to the pool until the revive.
    /// </summary>
    private void EventDeadComplete()
    {
        Destroy();
    }

    private void OnTargetDeath()
    {
        target = null;
        monsterBase = null;
        _soldierBase = null;
        currentState = State.Standing;
    }

    private void calculateDistanceBetweenRays()
    {
        // Example: a collider height of 1.2 at y scale 1 gives a spacing of 0.6, rays at 0, 0.6
        // and 1.2 above the feet, and a useableHeight of 2.4, the size Poison gives its effect.
        float colliderUsableHeight = boxCollider.size.y * Mathf.Abs(transform.localScale.y);
        useableHeight = colliderUsableHeight * 2f;
        useableWidth = boxCollider.size.x * Mathf.Abs(transform.localScale.x) * 2f;
        verticalDistanceBetweenRays = colliderUsableHeight / (totalVerticalRays - 1);
    }

    public override Vector2 centerPoint
    {
        get
        {
            // The middle ray's height, one spacing above the feet.
            return new Vector2(selfTransform.position.x, selfTransform.position.y + verticalDistanceBetweenRays);
        }
    }

    /// <summary>
    /// Skill 4 of 90001: the defense doubles for 10 s.
    /// </summary>
    public void IncreaseDefense()
    {
        if (ctDefense != null) return;
        // The bonus is captured so the end removes exactly what was added: def 40 gets +40, and 40
        // is taken off after 10 s.
        int bonus = def;
        def += bonus;
        ctDefense = StartCoroutine(CoroutineUtils.WaitSeconds(10f, () =>
        {
            def -= bonus;
            ctDefense = null;
        }));
    }

    #region Effects
    /// <summary>
    /// While reflecting (skill 2 of 90001), a ghost strikes back at the monster that hit the hero.
    /// </summary>
    public override void ReflectDamage(GameObject attacker, float damage)
    {
        // Only heroes carrying Attack90001 can reflect; the ghost appears at the attacker and is
        // given its MonsterBase and the damage to return.
        GameObject ghost = PoolManager.instance.ReuseObject(GetComponent<Attack90001>().ghostPrefab, attacker.transform.position, Quaternion.identity);
        Controller__90001_Ghost controller = ghost.GetComponent<Controller__90001_Ghost>();
        controller.monsterBase = attacker.GetComponent<MonsterBase>();
        controller.damage = damage;
    }

    public override void Slow()
    {
        if (ctSlow != null || isDead) return;
        // Halving now and doubling later restores the speed in force at the start, e.g. 1 to 0.5
        // and back to 1 after 3 s.
        animator.speed /= 2;
        navAgent.maxSpeed /= 2;
        objSlow = gameManager.addSlowEffect(selfTransform);
        ctSlow = StartCoroutine(CoroutineUtils.WaitSeconds(3f, () =>
        {
            animator.speed *= 2;
            navAgent.maxSpeed *= 2;
            objSlow.GetComponent<IReusable>().Destroy();
            objSlow = null;
            ctSlow = null;
        }));
    }

    private void Push(bool isDir, Action onComplete)
    {
        // While a push is already running, a new call is ignored together with its follow-up slow
        // or stun.
        if (ctPush != null || isDead) return;
        Vector3 originPos = transform.position;
        ctPush = StartCoroutine(CoroutineUtils.Lerp(0.5f, 0f, 1f, (value) =>
        {
            // Slides up to 1 unit along x over 0.5 s from the starting point, to the left when
            // isDir is true.
            transform.position = originPos + new Vector3(isDir ? -value : value, 0f, 0f);
        }, () =>
        {
            ctPush = null;
            onComplete();
        }));
    }

    public override void PushAndSlow(bool isDir)
    {
        Push(isDir, Slow);
    }

    public override void PushAndStun(float time, bool isDir)
    {
        Push(isDir, () => Stun(time));
    }

    public override void Stun(float time)
    {
        if (ctStun != null || isDead) return;
        objStun = gameManager.addStunEffect(new Vector3(0f, 0.5f, 0f), selfTransform);
        // Both speeds drop to 0; the end sets the fixed values 1 and moveSpeed, not the speeds in
        // force before the stun.
        animator.speed = 0;
        navAgent.maxSpeed = 0f;
        ctStun = StartCoroutine(CoroutineUtils.WaitSeconds(time, () =>
        {
            animator.speed = 1;
            navAgent.maxSpeed = moveSpeed;
            objStun.GetComponent<IReusable>().Destroy();
            objStun = null;
            ctStun = null;
        }));
    }

    public override void Lock(float time)
    {
        // Lock shares Stun's handle, so a lock during a stun is ignored.
        Stun(time);
    }

    /// <summary>
    /// The skill buttons are blocked for time.
    /// </summary>
    public override void Silent(float time)
    {
        if (ctSilent != null || isDead) return;
        // isSilent also holds back a pending skill in Update, and the SKILL_BLOCK and
        // SKILL_UNBLOCK events tell the buttons.
        isSilent = true;
        EventManager.TriggerEvent(EventID.Player.SKILL_BLOCK);
        ctSilent = StartCoroutine(CoroutineUtils.WaitSeconds(time, () =>
        {
            isSilent = false;
            ctSilent = null;
            EventManager.TriggerEvent(EventID.Player.SKILL_UNBLOCK);
        }));
    }

    public override void ArmorBreaking(float time)
    {
        if (isDead || ctArmorBreaking != null || def <= 0) return;
        int savedDef = def;
        // Integer halving: def 25 becomes 12, and the saved 25 is put back when the time runs out.
        def = savedDef / 2;
        ctArmorBreaking = StartCoroutine(CoroutineUtils.WaitSeconds(time, () =>
        {
            def = savedDef;
            ctArmorBreaking = null;
        }));
    }

    public override void Poison(float health)
    {
        if (ctPoison != null || isDead) return;
        objPoison = PoolManager.instance.ReuseObject(gameManager.effectPoison, selfTransform.position, Quaternion.identity);
        objPoison.transform.parent = selfTransform;
        // Sized by useableHeight from calculateDistanceBetweenRays, so the effect scales with the
        // hero's collider.
        objPoison.transform.localScale = new Vector3(useableHeight, useableHeight, 1f);
        ctPoison = StartCoroutine(CoroutineUtils.Blink(3f, 0.2f, (result) =>
        {
            if (!isDead)
            {
                // health is the damage of each tick; ticks after death are skipped.
                iHealth.ApplyDamage(health);
            }
        }, () =>
        {
            objPoison.GetComponent<IReusable>().Destroy();
            objPoison = null;
            ctPoison = null;
        }));
    }

    public override void RecoverHp(float time, float rate, int hp)
    {
        if (ctRecoverHp != null || isDead) return;
        isRecoverHp = true;
        // The hp parameter, not the field of the same name, is the health added on each tick.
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

    public override void Mist(int armor, float time)
    {
        if (isDead) return;
        // Mist keeps no handle, so calls stack: two calls of 5 add 10, and each 5 is removed after
        // its own time.
        def += armor;
        StartCoroutine(CoroutineUtils.WaitSeconds(time, () => def -= armor));
    }

    /// <summary>
    /// Skill 3 of 90004: for 10 s the hero's hits heal him (Attack90004).
    /// </summary>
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

    public override void IncreaseDamage(float percent, float time)
    {
        if (ctDamage != null || isDead) return;
        objDamage = gameManager.addDamageEffect(Vector3.zero, selfTransform);
        // Only atkMin and atkMax change: 50 percent of 20 and 30 adds 10 and 15, and these are
        // removed when the time ends.
        int bonusMin = Mathf.RoundToInt(atkMin * (percent / 100));
        int bonusMax = Mathf.RoundToInt(atkMax * (percent / 100));
        atkMin += bonusMin;
        atkMax += bonusMax;
        ctDamage = StartCoroutine(CoroutineUtils.WaitSeconds(time, () =>
        {
            atkMin -= bonusMin;
            atkMax -= bonusMax;
            objDamage.GetComponent<IReusable>().Destroy();
            objDamage = null;
            ctDamage = null;
        }));
    }

    public override void IncreaseDef(float percent, float time)
    {
        if (ctBuffDef != null || isDead) return;
        objBuffDef = gameManager.addDeffEffect(new Vector2(0f, 0.75f), selfTransform);
        // Truncated: 30 percent of def 25 is 7.5, which adds 7.
        int bonus = (int)(def * (percent / 100));
        def += bonus;
        ctBuffDef = StartCoroutine(CoroutineUtils.WaitSeconds(time, () =>
        {
            def -= bonus;
            objBuffDef.GetComponent<IReusable>().Destroy();
            objBuffDef = null;
            ctBuffDef = null;
        }));
    }

    public override void Wrath()
    {
        // A 50 percent, 10 s damage buff that shares IncreaseDamage's handle, so it is ignored
        // while another damage buff runs.
        IncreaseDamage(50f, 10f);
    }

    public override void BuffDragon(float time)
    {
        // A 30 percent IncreaseDef for time, sharing its handle.
        IncreaseDef(30f, time);
    }

    /// <summary>
    /// Stops every running effect and returns its effect object before the hero goes back to the
    /// pool.
    /// </summary>
    private void ResetAllEffect()
    {
        // Returns each effect object to the pool and nulls the fields, so effects in the next life
        // are not refused because of stale handles.
        foreach (GameObject obj in new[] { objPoison, objStun, objSlow, objDamage, objBuffDef })
        {
            if (obj != null)
            {
                obj.GetComponent<IReusable>().Destroy();
            }
        }
        objPoison = objStun = objSlow = objDamage = objBuffDef = null;
        // Stopped coroutines never run their restoring callbacks; OnObjectReuse rebuilds the stats
        // and speeds they would have restored.
        foreach (Coroutine ct in new[] { ctPush, ctSlow, ctPoison, ctStun, ctSilent, ctArmorBreaking, ctRecoverHp, ctImportal, ctLifeSteal, ctDamage, ctBuffDef, ctDefense })
        {
            if (ct != null)
            {
                StopCoroutine(ct);
            }
        }
        ctPush = ctSlow = ctPoison = ctStun = ctSilent = ctArmorBreaking = ctRecoverHp = ctImportal = ctLifeSteal = ctDamage = ctBuffDef = ctDefense = null;
    }
    #endregion
}
