/*
 * Runs one pooled enemy unit. OnObjectReuse rolls its stats from the stage and difficulty. Update
 * then drives a four-state machine each frame: it picks a camp or a nearby unit as the target,
 * steers a PolyNavAgent toward it, turns the sprite, and fires animator triggers once a raycast
 * finds something within attack range. Animation callbacks such as TriggerAttack1, EventAttack and
 * EventDeadComplete then land the hits through the IAttack component or end the unit's life. Most
 * status effects keep a coroutine handle that blocks a second start while one runs, and
 * ResetAllEffect stops them all on death. Hypnotize swaps the layer masks for ten seconds so the
 * unit fights other monsters.
 */
using UnityEngine;

public class MonsterController : MonsterBase
{
  /// <summary>
  /// Update dispatches on this value every frame. GameEnded sets None, which only keeps the unit
  /// still.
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
  public MonsterItemBase monsterItemBase;

  [Header("___Objects___")]
  public EnumID.MonsterID selfID;
  public Transform selfTransform;
  public State currentState;
  public LayerMask selfLayerMask;
  public LayerMask targetLayerMask;
  public GameObject target;
  public SoldierBase soldierBase;
  /// <summary>
  /// OnDestinationReached and AttackingState measure the horizontal gap to the target's own
  /// position when this is 0. For any other value they measure it to goal.
  /// </summary>
  public int typeTarget = 0; //0 soldier, 1 camA, 2 camB
  public Vector2 goal;
  [HideInInspector] public bool isDead = false;
  [HideInInspector] public string selfTag;
  /// <summary>
  /// EventAttack truncates this to an int to pick the attack it performs. It is set to 0 on each
  /// reuse.
  /// </summary>
  [HideInInspector] public float probIndex;
  [HideInInspector] public MonsterBase monsterBase;

  [Header("___Properties___")]
  public float currentHp = 0f;
  public float hp;
  public int atk;
  public int atkMin;
  public int atkMax;
  public int armor;
  public float atkRange;
  public float atkSpeed;
  public float moveSpeed;
  public float cdSkill;
  public int killReward;
  public float rangeSkill;
  public float rangeNormal;

  [Header("___Others___")]
  public bool isSpecialAtk;
  public bool isAnimationRunning;
  public bool hasTarget = false;
  /// <summary>
  /// Rays are stacked upward from the unit's feet. calculateDistanceBetweenRays divides by this
  /// value minus one, so it must stay at 2 or more.
  /// </summary>
  private int totalVerticalRays = 3;
  /// <summary>
  /// Seconds since the last OnAnimationEnd. When it is compared with cdSkill, it decides whether
  /// the skill is ready.
  /// </summary>
  private float timeElapsed = 0f;
  /// <summary>
  /// Accumulates in AttackingState. An attack fires each time it passes atkSpeed. Starting at 3
  /// lets the first Attacking frame attack at once whenever atkSpeed is below 3.
  /// </summary>
  private float timeUpdate = 3f;
  private float timeRefreshFinding = 0f;
  private float verticalDistanceBetweenRays;
  /// <summary>
  /// This class never assigns this field or _avoidRadius, so both stay at zero. They are the values
  /// written back to the agent after a chase or an effect ends.
  /// </summary>
  private float _lookAheadDistance;
  private float _avoidRadius;
  /// <summary>
  /// Stat multiplier for the current stage mode: 1 for Normal, 1.2 for Hard, 1.5 for Impossible.
  /// Any other mode keeps the value from the previous life.
  /// </summary>
  private float _diffMode = 1f;
  [HideInInspector] public bool isFacing;
  private bool isBomb;
  private RaycastHit2D raycastHit;
  private Vector3 miniViewportPos;

  public override event System.Action OnKilled;

  private GameObject objPoison;
  private GameObject objFreeze;
  private GameObject objDamage;
  private GameObject objBuffDef;
  private GameObject objStun;
  private GameObject objSlow;
  private GameObject objArmorBreaking;

  private Coroutine ctPush;
  private Coroutine ctSlow;
  private Coroutine ctPoison;
  private Coroutine ctDamage;
  private Coroutine ctBuffDef;
  private Coroutine ctStun;
  private Coroutine ctRecoverHp;
  private Coroutine ctFreeze;
  private Coroutine ctHypnotize;
  private Coroutine ctRope;
  private Coroutine ctArmorBreaking;

  /// <summary>
  /// Rebuilds every per-life value, because a pooled object keeps whatever its last life left
  /// behind. For example, if CalcHpMonster returns 1000 in Hard mode, hp and currentHp both become
  /// 1200.
  /// </summary>
  public override void OnObjectReuse()
  {
    gameManager = GameManager.Instance;

    if (GameStatic.curStageMode == GameStatic.Mode.Normal)
    {
      _diffMode = 1f;
    }
    else if (GameStatic.curStageMode == GameStatic.Mode.Hard)
    {
      _diffMode = 1.2f;
    }
    else if (GameStatic.curStageMode == GameStatic.Mode.Impossible)
    {
      _diffMode = 1.5f;
    }

    // The chained assignment gives currentHp and hp the same rounded value, so the unit starts at
    // full health.
    this.currentHp =
    this.hp = Mathf.RoundToInt(Formula.CalcHpMonster(monsterItemBase.baseHp, GameStatic.curStageNum) * _diffMode);
    this.atk = Mathf.RoundToInt(Formula.CalcAtkMonster(monsterItemBase.baseAtk, GameStatic.curStageNum) * _diffMode);
    this.atkMin = Mathf.RoundToInt(Formula.CalcAtkMinMonster(monsterItemBase.baseAtk, GameStatic.curStageNum) * _diffMode);
    this.atkMax = Mathf.RoundToInt(Formula.CalcAtkMaxMonster(monsterItemBase.baseAtk, GameStatic.curStageNum) * _diffMode);
    this.armor = Mathf.RoundToInt(Formula.CalcArmorMonster(monsterItemBase.baseArmor, GameStatic.curStageNum) * _diffMode);

    // Each range is jittered by up to ten percent, so a base of 2 becomes anything from 1.8 to
    // 2.2. rangeNormal is rolled separately from the same base, and Update copies it or rangeSkill
    // into atkRange every frame.
    this.atkRange = monsterItemBase.atkRange * Random.Range(0.9f, 1.1f);
    this.rangeSkill = monsterItemBase.rangeSkill * Random.Range(0.9f, 1.1f);
    this.rangeNormal = monsterItemBase.atkRange * Random.Range(0.9f, 1.1f);

    this.atkSpeed = monsterItemBase.atkSpeed;
    this.moveSpeed = monsterItemBase.moveSpeed;
    this.cdSkill = monsterItemBase.cdSkill;
    this.killReward = monsterItemBase.killReward;

    // A cdSkill of zero or less means the unit has no skill cooldown path in AttackingState. A
    // positive cooldown is scaled by 0.5 to 1.5, so a 6 becomes 3 to 9 seconds.
    if (this.cdSkill > 0f)
    {
      this.cdSkill *= Random.Range(0.5f, 1.5f);
    }

    animator.speed = 1;
    // Copies the rolled move speed into the agent. Slow, Stun and Freeze later change maxSpeed
    // relative to this value.
    navAgent.maxSpeed = moveSpeed;
    navAgent.mass = 20;
    navAgent.stoppingDistance = 0.01f;
    navAgent.slowingDistance = 0f;
    navAgent.accelerationRate = 2f;
    navAgent.decelerationRate = 0f;
    navAgent.avoidRadius = this._avoidRadius;
    navAgent.lookAheadDistance = this._lookAheadDistance;
    txtCode = "OnObjectReuse";

    //pathfinding properties
    navAgent.repath = false;
    navAgent.restrict = false;
    navAgent.closerPointOnInvalid = true;
    navAgent.debugPath = false;

    // These flags must be cleared here, or a reused unit would start dead, flipped, hypnotized or
    // locked in an animation.
    probIndex = 0;
    isDead = false;
    isFacing = false;
    hasTarget = false;
    isAnimationRunning = false;
    boxCollider.enabled = true;
    // The sprite root is reset to the unflipped scale, which matches isFacing being false.
    rootMotion.localScale = Vector3.one;
    currentState = State.Standing;

    isBomb = false;
    isRope = false;
    isHypnotize = false;

    // Registers the unit on the minimap. Dead removes it again.
    gameManager.minimapController.AddObjectBToMap(gameObject);
  }

  private void Awake()
  {
    // Caches the interface components found on this GameObject. The attack, damage and effect
    // calls further down rely on them being present.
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
    // Ray spacing is measured once from the collider size and transform scale. A later change to
    // either does not move the rays.
    calculateDistanceBetweenRays();
  }

  /// <summary>
  /// Subscribing here and unsubscribing in OnDisable keeps exactly one subscription per activation,
  /// even as the pool disables and re-enables the object.
  /// </summary>
  private void OnEnable()
  {
    EventManager.RegisterListener(EventID.GameState.END, GameEnded);
    navAgent.OnDestinationInvalid += OnDestinationInvalid;
    navAgent.OnDestinationReached += OnDestinationReached;
  }

  private void OnDisable()
  {
    EventManager.RemoveListener(EventID.GameState.END, GameEnded);
    navAgent.OnDestinationInvalid -= OnDestinationInvalid;
    navAgent.OnDestinationReached -= OnDestinationReached;
  }

  /// <summary>
  /// Only a non-null parameter stops the unit. The None state then holds it in place.
  /// </summary>
  void GameEnded(EventParam param)
  {
    if (param != null)
    {
      currentState = State.None;
    }
  }

  private void OnAnimationStart()
  {
    // While this is set, ChasingState and AttackingState return early and TargetFinding does not
    // retarget, so an attack animation is never interrupted.
    isAnimationRunning = true;
  }

  /// <summary>
  /// Zeroing timeElapsed measures the skill cooldown from the end of the latest animation,
  /// whichever attack played.
  /// </summary>
  public void OnAnimationEnd()
  {
    isAnimationRunning = false;
    timeElapsed = 0f;
  }

  private void Update()
  {
    // Any value other than -1 halts the unit every frame and skips the state machine.
    if (GameStatic.IsWinOrLose != -1)
    {
      NoneState();
      return;
    }
    if (isDead) return;

    // Once timeElapsed passes cdSkill and a skill range exists, atkRange switches to rangeSkill so
    // the raycasts reach skill distance. With cdSkill 5, that happens after 5 seconds without an
    // animation end. isSpecialAtk is set here, but only AttackingState clears it.
    timeElapsed += Time.deltaTime;
    if (timeElapsed > cdSkill && rangeSkill > 0f)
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

  /// <summary>
  /// Drops the current target and returns to Standing. The next frame, TargetFinding aims at a camp
  /// again.
  /// </summary>
  private void NullTarget()
  {
    hasTarget = false;

    target = null;
    soldierBase = null;

    navAgent.Stop();
    navAgent.avoidRadius = this._avoidRadius;
    navAgent.lookAheadDistance = this._lookAheadDistance;
    txtCode = "NullTarget";
    currentState = State.Standing;
  }

  private void OnDestinationInvalid()
  {

  }

  /// <summary>
  /// Arriving is not enough to keep the target. If the unit ends more than twice atkRange away
  /// horizontally, the target is dropped. With atkRange 1.5, the limit is 3.
  /// </summary>
  private void OnDestinationReached()
  {
    if (target)
    {
      if (MathUtils.GetDistanceX(selfTransform.position, typeTarget == 0 ? target.transform.position : (Vector3)goal) > (atkRange * 2))
      {
        NullTarget();
      }
    }
  }

  /// <summary>
  /// Negates the x scale of the visual root. isFacing true means the unit faces left, which is how
  /// RaycastChecking reads it.
  /// </summary>
  private void Flip()
  {
    isFacing = !isFacing;
    Vector3 scale = rootMotion.localScale;
    scale.x *= -1;
    rootMotion.localScale = scale;
  }

  /// <summary>
  /// Forces a target from outside. The target must carry a SoldierBase, or a MonsterBase while
  /// hypnotized. Removing the handler before adding it keeps a single OnKilled subscription if the
  /// same target is set twice.
  /// </summary>
  public void TargetableObject(GameObject obj)
  {
    target = obj;
    if (!isHypnotize)
    {
      soldierBase = target.GetComponent<SoldierBase>();
      soldierBase.OnKilled -= OnTargetDeath;
      soldierBase.OnKilled += OnTargetDeath;
    }
    else
    {
      monsterBase = target.GetComponent<MonsterBase>();
      monsterBase.OnKilled -= OnTargetDeath;
      monsterBase.OnKilled += OnTargetDeath;
    }
  }

  /// <summary>
  /// Marks the unit dead so Update stops running states. It disables the collider so it stops being
  /// hit, and it pins the agent in place. The object itself stays until EventDeadComplete runs.
  /// </summary>
  public void Dead()
  {
    SoundManager.Play("DeadSFX");
    animator.speed = 1;
    isDead = true;
    target = null;
    soldierBase = null;
    boxCollider.enabled = false;
    animator.SetTrigger("dead");
    navAgent.SetDestination(selfTransform.position);

    // The kill reward goes to the gold totals only while GetMissionStatus(13) returns true. The
    // reward effect below is added either way.
    if (gameManager.GetMissionStatus(13))
    {
      GameStatic.CurrentGold += killReward;
      GameStatic.TrackingGoldEarned += killReward;
    }

    gameManager.AddGoldRewardEffect(selfTransform.position);
    gameManager.listCampB.Remove(gameObject);
    gameManager.minimapController.RemoveObjectInMap(gameObject);

    gameManager.AddHeapOfGoldDiamond(selfTransform.position);

    // Attackers that subscribed in CheckTarget or TargetableObject hear this and drop this unit as
    // their target.
    OnKilled?.Invoke();

    if (monsterItemBase.id == 13021)
    {
      GetComponent<Attack13021>().MakeDamageDead();
    }
    // Runs last, so effect visuals and coroutines started earlier in this life are torn down
    // before the object can be reused.
    ResetAllEffect();
  }

  /// <summary>
  /// Casts totalVerticalRays horizontal rays of length atkRange in the facing direction, each one
  /// verticalDistanceBetweenRays above the previous one, and stops at the first hit. For a collider
  /// 1 high at scale 1, the rays start at y, y+0.5 and y+1.
  /// </summary>
  private bool RaycastChecking()
  {
    bool isHit = false;
    Vector2 direction = !isFacing ? Vector2.right : -Vector2.right;
    for (int i = 0; i < totalVerticalRays; i++)
    {
      Vector2 rayOriginPoint = new Vector2(selfTransform.position.x, selfTransform.position.y + (i * verticalDistanceBetweenRays));
      raycastHit = Physics2D.Raycast(rayOriginPoint, direction, atkRange, targetLayerMask);
      if (raycastHit)
      {
        isHit = true;
        break;
      }
      isHit = false;
    }
    return isHit;
  }

  /// <summary>
  /// Acts only when the unit has no locked target and no animation running. It aims at the enemy
  /// camp, or at the unit's own camp side while hypnotized, and then chases with typeTarget 1.
  /// </summary>
  private void TargetFinding()
  {
    //target nhà lính Camp_A
    if (!hasTarget && !isAnimationRunning)
    {
      if (!isHypnotize)
      {
        target = gameManager._campA;
        goal = gameManager.campAPos;
      }
      else
      {
        target = gameManager._campB;
        goal = gameManager.campBPos;
      }

      typeTarget = 1;
      txtCode = "TargetFinding";
      currentState = State.Chasing;
    }
  }

  /// <summary>
  /// Setting the destination to the unit's own position stops the agent without clearing any state.
  /// </summary>
  private void NoneState()
  {
    animator.SetBool("run", false);
    navAgent.SetDestination(selfTransform.position);
  }

  /// <summary>
  /// Standing normally lasts a single frame, because TargetFinding usually switches to Chasing
  /// straight away.
  /// </summary>
  private void StandingState()
  {
    navAgent.Stop();
    animator.SetBool("run", false);
    TargetFinding();
  }

  /// <summary>
  /// Picks the nearest collider by straight-line distance. The array must not be empty. Because the
  /// comparison is strictly less-than, the earliest collider wins a tie.
  /// </summary>
  private void CheckTarget(Collider2D[] listTarget)
  {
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

    // A CampA hit is replaced by its parent object. The goal is set 0.2 to the right of it and 0
    // to 1.4 below, which spreads attackers along the camp.
    if (target.CompareTag("CampA"))
    {
      typeTarget = 1;
      target = target.transform.parent.gameObject;
      goal = target.transform.position + new Vector3(0.2f, Random.Range(-1.4f, 0.0f));
    }
    else
    {
      typeTarget = 0;
    }

    // The lookup may find nothing, for example on a camp. Only a component that exists gets the
    // single OnKilled subscription.
    if (!isHypnotize)
    {
      soldierBase = target.GetComponent<SoldierBase>();
      if (soldierBase != null)
      {
        soldierBase.OnKilled -= OnTargetDeath;
        soldierBase.OnKilled += OnTargetDeath;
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

  /// <summary>
  /// Each frame it scans a 3-unit circle for targets. If anything is in range, the unit steers
  /// straight at the nearest one. Otherwise it keeps following its path to goal.
  /// </summary>
  private void ChasingState()
  {
    if (isAnimationRunning) return;

    if (target == null)
    {
      currentState = State.Standing;
      return;
    }

    animator.SetBool("run", true);

    Collider2D[] listTarget = Physics2D.OverlapCircleAll(transform.position, 3f, targetLayerMask);
    if (listTarget.Length > 0)
    {
      CheckTarget(listTarget);
      // Look-ahead and avoidance are zeroed while closing in on a nearby target, so the agent
      // heads directly at it.
      navAgent.SetDestination(target.transform.position);
      navAgent.lookAheadDistance = 0f;
      txtCode = "ChasingState";
      navAgent.avoidRadius = 0f;
    }
    else
    {
      // A new path to goal is set only when the agent has none, so the path is not rebuilt every
      // frame. The random look-ahead and avoidance of 0.05 to 0.25 make units sharing a goal
      // spread apart.
      if (!navAgent.hasPath)
      {
        navAgent.SetDestination(goal);
        navAgent.lookAheadDistance = Random.Range(0.05f, 0.25f);
        txtCode = "ChasingState";
        navAgent.avoidRadius = Random.Range(0.05f, 0.25f);
      }
    }

    if (isAnimationRunning)
    {
      return;
    }

    // CheckTarget can replace target, so the null check is repeated here after the scan.
    if (target == null)
    {
      currentState = State.Standing;
      if (navAgent.hasPath)
      {
        navAgent.SetDestination(goal);
        navAgent.lookAheadDistance = Random.Range(0.05f, 0.25f);
        txtCode = "ChasingState";
        navAgent.avoidRadius = Random.Range(0.05f, 0.25f);
      }
      return;
    }

    // Turns the sprite to match the agent's horizontal movement. A zero x component leaves the
    // facing unchanged.
    if (navAgent.movingDirection.x < 0f && !isFacing)
    {
      Flip();
    }
    else
    if (navAgent.movingDirection.x > 0f && isFacing)
    {
      Flip();
    }

    if (!hasTarget)
    {
      // A ray hit locks the target, stops the agent and moves to Attacking.
      if (RaycastChecking())
      {
        hasTarget = true;
        navAgent.Stop();
        navAgent.avoidRadius = 0f;
        navAgent.lookAheadDistance = 0f;
        txtCode = "ChasingState";
        currentState = State.Attacking;
      }
      else
      {
        // After more than 3 seconds without a ray hit, the target is cleared and TargetFinding
        // aims at the camp again. The counter is zeroed inside the loop, so the body runs once
        // each time the counter crosses 3.
        timeRefreshFinding += Time.deltaTime;
        while (timeRefreshFinding > 3f)
        {
          timeRefreshFinding = 0;
          target = null;
          soldierBase = null;
          TargetFinding();
        }
      }
    }
  }

  /// <summary>
  /// Faces the target, drops it if the rays no longer hit or it is more than twice atkRange away,
  /// and otherwise fires one attack each time timeUpdate passes atkSpeed.
  /// </summary>
  private void AttackingState()
  {
    if (isAnimationRunning) return;

    if (target == null)
    {
      currentState = State.Standing;
      return;
    }

    if (target.transform.position.x < transform.position.x && !isFacing)
    {
      Flip();
    }
    else
    if (target.transform.position.x > transform.position.x && isFacing)
    {
      Flip();
    }

    animator.SetBool("run", false);

    if (!isAnimationRunning)
    {
      if (!RaycastChecking() ||
      MathUtils.GetDistanceX(selfTransform.position, typeTarget == 0 ? target.transform.position : (Vector3)goal) > (atkRange * 2))
      {
        // NullTarget clears target, so the target checks below skip any attack in that same frame.
        NullTarget();
      }
    }

    timeUpdate += Time.deltaTime;
    // With atkSpeed 1.2, the unit attacks roughly every 1.2 seconds.
    if (timeUpdate > atkSpeed)
    {
      timeUpdate = 0f;

      // With no cooldown the unit always uses ManualAttack. Otherwise it uses ManualAttack until
      // timeElapsed reaches cdSkill, then SpecialAttack.
      if (cdSkill <= 0f)
      {
        if (target != null)
        {
          isSpecialAtk = false;
          ManualAttack();
        }
      }
      else
      {
        if (timeElapsed < cdSkill)
        {
          if (target != null)
          {
            isSpecialAtk = false;
            ManualAttack();
          }
        }
        else
        {
          if (target != null)
          {
            isSpecialAtk = true;
            SpecialAttack();
          }
        }
      }
    }
  }

  /// <summary>
  /// Maps selfID to an animator trigger. The hits themselves land later in the animation callbacks.
  /// An id with no case here sets no trigger at all.
  /// </summary>
  private void ManualAttack()
  {
    switch (selfID)
    {
      case EnumID.MonsterID.ID_11001:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_11002:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_11003:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_11004:
        if (target != null)
        {
          if (soldierBase != null || monsterBase != null)
          {
            // The unit uses atk1 when the target is beyond a fifth of atkRange horizontally and
            // atk2 when it is closer. With atkRange 2, the switch point is 0.4. No trigger is set
            // while neither target component is known.
            if (MathUtils.GetDistanceX(selfTransform.position, target.transform.position) > atkRange * 0.2f)
            {
              animator.SetTrigger("atk1");
            }
            else
            {
              animator.SetTrigger("atk2");
            }
          }
        }
        break;
      case EnumID.MonsterID.ID_11005:
        if (target != null)
        {
          if (soldierBase != null || monsterBase != null)
          {
            if (MathUtils.GetDistanceX(selfTransform.position, target.transform.position) > atkRange * 0.2f)
            {
              animator.SetTrigger("atk1");
            }
            else
            {
              animator.SetTrigger("atk2");
            }
          }
        }
        break;
      case EnumID.MonsterID.ID_11006:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_11007:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_11008:
        // Random.Range over ints excludes the maximum, so this draws 0 to 99. Values 51 to 99 pick
        // atk1, about 49 percent, and the rest pick atk2.
        if (Random.Range(0, 100) > 50)
        {
          animator.SetTrigger("atk1");
        }
        else
        {
          animator.SetTrigger("atk2");
        }
        break;
      case EnumID.MonsterID.ID_11009:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_11010:
        if (Random.Range(0, 100) > 50)
        {
          animator.SetTrigger("atk1");
        }
        else
        {
          animator.SetTrigger("atk2");
        }
        break;
      case EnumID.MonsterID.ID_11011:
        if (Random.Range(0, 100) > 50)
        {
          animator.SetTrigger("atk1");
        }
        else
        {
          animator.SetTrigger("atk2");
        }
        break;
      case EnumID.MonsterID.ID_11012:
        if (Random.Range(0, 100) > 50)
        {
          animator.SetTrigger("atk1");
        }
        else
        {
          animator.SetTrigger("atk2");
        }
        break;
      case EnumID.MonsterID.ID_11013:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_11014:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_11015:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_11016:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_11021:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_11023:
        animator.SetTrigger("atk1");
        break;

      case EnumID.MonsterID.ID_12001:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_12002:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_12003:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_12004:
        if (target != null)
        {
          if (soldierBase != null || monsterBase != null)
          {
            if (MathUtils.GetDistanceX(selfTransform.position, target.transform.position) > atkRange * 0.2f)
            {
              animator.SetTrigger("atk1");
            }
            else
            {
              animator.SetTrigger("atk2");
            }
          }
        }
        break;
      case EnumID.MonsterID.ID_12005:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_12006:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_12007:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_12008:
        // Only draws of 71 to 99 pick atk1, about 29 percent, so atk2 is the usual choice.
        if (Random.Range(0, 100) > 70)
        {
          animator.SetTrigger("atk1");
        }
        else
        {
          animator.SetTrigger("atk2");
        }
        break;
      case EnumID.MonsterID.ID_12009:
        if (Random.Range(0, 100) > 50)
        {
          animator.SetTrigger("atk1");
        }
        else
        {
          animator.SetTrigger("atk2");
        }
        break;
      case EnumID.MonsterID.ID_12011:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_12012:
        // After DoExplosive sets isBomb, this unit's normal attack becomes skill1.
        if (!isBomb)
        {
          animator.SetTrigger("atk1");
        }
        else
        {
          animator.SetTrigger("skill1");
        }
        break;

      case EnumID.MonsterID.ID_13001:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_13002:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_13003:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_13004:
        if (Random.Range(0, 100) > 50)
        {
          animator.SetTrigger("atk1");
        }
        else
        {
          animator.SetTrigger("atk2");
        }
        break;
      case EnumID.MonsterID.ID_13005:
        if (Random.Range(0, 100) > 50)
        {
          animator.SetTrigger("atk1");
        }
        else
        {
          animator.SetTrigger("atk2");
        }
        break;
      case EnumID.MonsterID.ID_13008:
        if (Random.Range(0, 100) > 50)
        {
          animator.SetTrigger("atk1");
        }
        else
        {
          animator.SetTrigger("atk2");
        }
        break;
      case EnumID.MonsterID.ID_13009:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_13012:
        if (Random.Range(0, 100) > 50)
        {
          animator.SetTrigger("atk1");
        }
        else
        {
          animator.SetTrigger("atk2");
        }
        break;
      case EnumID.MonsterID.ID_13014:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_13017:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_13021:
        if (Random.Range(0, 100) > 70)
        {
          animator.SetTrigger("atk1");
        }
        else
        {
          animator.SetTrigger("atk2");
        }
        break;
    }
  }

  /// <summary>
  /// Chooses the trigger once the skill cooldown is up. An id with no case here sets no trigger.
  /// </summary>
  private void SpecialAttack()
  {
    switch (selfID)
    {
      case EnumID.MonsterID.ID_11006:
        // && binds tighter than ||, so skill1 needs isSpecialAtk and a soldier or monster target
        // that is not a tower. Against a tower, or with no known target component, the unit falls
        // back to atk1.
        if (isSpecialAtk && (soldierBase != null && !soldierBase.isTower || monsterBase != null && !monsterBase.isTower))
        {
          animator.SetTrigger("skill1");
        }
        else
        {
          animator.SetTrigger("atk1");
        }
        break;
      case EnumID.MonsterID.ID_11007:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_11008:
        if (isSpecialAtk && (soldierBase != null && !soldierBase.isTower || monsterBase != null && !monsterBase.isTower))
        {
          animator.SetTrigger("skill1");
        }
        else
        {
          animator.SetTrigger("atk1");
        }
        break;
      case EnumID.MonsterID.ID_11009:
        if (isSpecialAtk && (soldierBase != null && !soldierBase.isTower || monsterBase != null && !monsterBase.isTower))
        {
          animator.SetTrigger("skill1");
        }
        else
        {
          animator.SetTrigger("atk1");
        }
        break;
      case EnumID.MonsterID.ID_11010:
        if (isSpecialAtk && (soldierBase != null && !soldierBase.isTower || monsterBase != null && !monsterBase.isTower))
        {
          animator.SetTrigger("skill1");
        }
        else
        {
          animator.SetTrigger("atk1");
        }
        break;
      case EnumID.MonsterID.ID_11011:
        if (isSpecialAtk)
        {
          animator.SetTrigger("atk1");
        }
        else
        {
          animator.SetTrigger("atk2");
        }
        break;
      case EnumID.MonsterID.ID_11014:
        animator.SetTrigger("skill1");
        break;
      case EnumID.MonsterID.ID_11016:
        animator.SetTrigger("atk1");
        break;


      case EnumID.MonsterID.ID_12002:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_12006:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_12007:
        animator.SetTrigger("skill1");
        break;
      case EnumID.MonsterID.ID_12011:
        animator.SetTrigger("skill1");
        break;

      case EnumID.MonsterID.ID_13002:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_13003:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_13004:
        animator.SetTrigger("atk1");
        break;
      case EnumID.MonsterID.ID_13005:
        animator.SetTrigger("skill1");
        break;
      case EnumID.MonsterID.ID_13017:
        if (isSpecialAtk && (soldierBase != null && !soldierBase.isTower || monsterBase != null && !monsterBase.isTower))
        {
          animator.SetTrigger("skill1");
        }
        else
        {
          animator.SetTrigger("atk1");
        }
        break;
    }
  }

  /// <summary>
  /// Applies the first attack through IAttack. If the soldier target reflects damage, half of atk
  /// comes back to this unit, so an atk of 40 reflects 20.
  /// </summary>
  private void TriggerAttack1()
  {
    if (!isHypnotize)
    {
      iAttack.Attack1();
    }
    else
    {
      iAttack.Attack1();
    }

    if (soldierBase && soldierBase.isReflect)
    {
      soldierBase.ReflectDamage(gameObject, atk * 0.5f);
    }

    SoundManager.Play("MeleeAttackSFX");
  }

  private void TriggerAttack2()
  {
    if (!isHypnotize)
    {
      iAttack.Attack2();
    }
    else
    {
      iAttack.Attack2();
    }

    if (soldierBase && soldierBase.isReflect)
    {
      soldierBase.ReflectDamage(gameObject, atk * 0.5f);
    }

    SoundManager.Play("MeleeAttackSFX");
  }

  private void TriggerAttack3()
  {
    if (!isHypnotize)
    {
      iAttack.Attack3();
    }
    else
    {
      iAttack.Attack3();
    }

    if (soldierBase && soldierBase.isReflect)
    {
      soldierBase.ReflectDamage(gameObject, atk * 0.5f);
    }

    SoundManager.Play("MeleeAttackSFX");
  }

  /// <summary>
  /// When not hypnotized the skill goes through IAttack. While hypnotized, the skill instead
  /// damages the monster target directly for a random amount from atkMin up to atkMax minus one,
  /// which needs monsterBase to be set.
  /// </summary>
  private void TriggerSkill1()
  {
    if (!isHypnotize)
    {
      iAttack.Skill1();
    }
    else
    {
      monsterBase.iHealth.ApplyDamage(Random.Range(atkMin, atkMax));
    }

    if (soldierBase && soldierBase.isReflect)
    {
      soldierBase.ReflectDamage(gameObject, atk * 0.5f);
    }

    SoundManager.Play("MeleeAttackSFX");
  }

  private void TriggerSkill2()
  {
    if (!isHypnotize)
    {
      iAttack.Skill2();
    }
    else
    {
      monsterBase.iHealth.ApplyDamage(Random.Range(atkMin, atkMax));
    }

    if (soldierBase && soldierBase.isReflect)
    {
      soldierBase.ReflectDamage(gameObject, atk * 0.5f);
    }

    SoundManager.Play("MeleeAttackSFX");
  }

  private void TriggerSkill3()
  {
    if (!isHypnotize)
    {
      iAttack.Skill3();
    }
    else
    {
      monsterBase.iHealth.ApplyDamage(Random.Range(atkMin, atkMax));
    }

    if (soldierBase && soldierBase.isReflect)
    {
      soldierBase.ReflectDamage(gameObject, atk * 0.5f);
    }

    SoundManager.Play("MeleeAttackSFX");
  }

  /// <summary>
  /// The truncated probIndex selects the action: 0 to 2 are the normal attacks and 3 to 5 the
  /// skills. A value of 2.7 acts as 2, and anything outside 0 to 5 does nothing.
  /// </summary>
  private void EventAttack()
  {
    switch ((int)probIndex)
    {
      case 0:
        if (!isHypnotize)
        {
          // On a special attack, a non-tower target first gets 12 seconds of armor breaking and
          // its effect marker.
          if (isSpecialAtk && soldierBase != null && !soldierBase.isTower)
          {
            gameManager.addArmorBreakingEffect(target.transform.position);
            soldierBase.iEffect.ArmorBreaking(12f);
          }
          iAttack.Attack1();
        }
        else
        {
          if (isSpecialAtk && monsterBase != null && !monsterBase.isTower)
          {
            gameManager.addArmorBreakingEffect(target.transform.position);
            monsterBase.iEffect.ArmorBreaking(12f);
          }
          iAttack.Attack1();
        }
        break;
      case 1:
        if (!isHypnotize)
        {
          iAttack.Attack2();
        }
        else
        {
          iAttack.Attack2();
        }
        break;
      case 2:
        if (!isHypnotize)
        {
          iAttack.Attack3();
        }
        else
        {
          iAttack.Attack3();
        }
        break;
      case 3:
        if (!isHypnotize)
        {
          iAttack.Skill1();
        }
        else
        {
          monsterBase.iHealth.ApplyDamage(Random.Range(atkMin, atkMax));
        }
        break;
      case 4:
        if (!isHypnotize)
        {
          iAttack.Skill2();
        }
        else
        {
          monsterBase.iHealth.ApplyDamage(Random.Range(atkMin, atkMax));
        }
        break;
      case 5:
        if (!isHypnotize)
        {
          iAttack.Skill3();
        }
        else
        {
          monsterBase.iHealth.ApplyDamage(Random.Range(atkMin, atkMax));
        }
        break;
    }
  }

  /// <summary>
  /// Ends the unit's life by calling Destroy. Dead does not call it, so the object remains until
  /// this runs.
  /// </summary>
  private void EventDeadComplete()
  {
    Destroy();
  }

  /// <summary>
  /// Subscribed to the target's OnKilled. It clears every reference to the target, restores the
  /// agent's base look-ahead and avoidance, and restarts from Standing.
  /// </summary>
  private void OnTargetDeath()
  {
    target = null;
    soldierBase = null;
    monsterBase = null;
    hasTarget = false;
    navAgent.avoidRadius = _avoidRadius;
    navAgent.lookAheadDistance = _lookAheadDistance;
    txtCode = "OnTargetDeath";
    currentState = State.Standing;
  }

  private void calculateDistanceBetweenRays()
  {
    // Height and width are taken in world units using the absolute scale, so a flipped transform
    // still measures positive.
    float colliderUsableHeight = boxCollider.size.y * Mathf.Abs(transform.localScale.y);
    float colliderUsableWidth = boxCollider.size.x * Mathf.Abs(transform.localScale.x);

    // Doubled sizes are used to scale effect sprites over the unit. A collider 1 high at scale 1.2
    // gives 2.4.
    useableHeight = colliderUsableHeight * 2f;
    useableWidth = colliderUsableWidth * 2f;
    // The rays span the full collider height. With height 1.2 and three rays, the spacing is 0.6.
    verticalDistanceBetweenRays = colliderUsableHeight / (totalVerticalRays - 1);
  }

  /// <summary>
  /// Because of the Conditional attribute, calls to this method are removed unless DEBUG_RAYS is
  /// defined.
  /// </summary>
  [System.Diagnostics.Conditional("DEBUG_RAYS")]
  private void DrawRay(Vector3 start, Vector3 dir, Color color)
  {
    Debug.DrawRay(start, dir, color);
  }

  /// <summary>
  /// One ray step above the feet, which is the middle of the collider height.
  /// </summary>
  public override Vector2 centerPoint
  {
    get
    {
      return new Vector2(selfTransform.position.x, selfTransform.position.y + verticalDistanceBetweenRays);
    }
  }

  /// <summary>
  /// Two ray steps above the feet, which is the top of the collider height.
  /// </summary>
  public Vector2 topPoint
  {
    get
    {
      return new Vector2(selfTransform.position.x, selfTransform.position.y + (verticalDistanceBetweenRays * 2));
    }
  }

  /// <summary>
  /// Halves animation speed, look-ahead and max speed for 3 seconds, then doubles them back.
  /// maxSpeed 2 drops to 1 and returns to 2. Only one slow runs at a time, and the Stun and Freeze
  /// expiries re-halve these values while it runs so this doubling still lands correctly.
  /// </summary>
  public override void Slow()
  {
    if (ctSlow != null) return;
    if (isDead) return;

    animator.speed /= 2;
    navAgent.lookAheadDistance /= 2;
    navAgent.maxSpeed /= 2;
    objSlow = gameManager.addSlowEffect(selfTransform);
    ctSlow = StartCoroutine(CoroutineUtils.WaitSeconds(3f, () =>
    {
      animator.speed *= 2;
      navAgent.lookAheadDistance *= 2;
      navAgent.maxSpeed *= 2;
      ctSlow = null;
      objSlow.GetComponent<IReusable>().Destroy();
      objSlow = null;
    }));
    txtCode = "Slow";
  }

  /// <summary>
  /// Moves the unit's x directly from its starting position, with the value supplied by
  /// CoroutineUtils.Lerp. The push goes to the right when isFacing is true and to the left
  /// otherwise. A slow follows when it ends.
  /// </summary>
  public override void PushAndSlow()
  {
    if (ctPush != null) return;
    if (isDead) return;
    Vector3 originPos = transform.position;
    ctPush = StartCoroutine(CoroutineUtils.Lerp(0.5f, 0f, 1f, (value) =>
    {
      transform.position = originPos + new Vector3((isFacing) ? value : -value, 0f, 0f);
    }, () =>
    {
      Slow();
      ctPush = null;
    }));
  }

  /// <summary>
  /// Halves armor with integer division, so 15 becomes 7. The saved value is put back after time
  /// seconds. A unit with no armor is skipped.
  /// </summary>
  public override void ArmorBreaking(float time)
  {
    if (isDead || ctArmorBreaking != null) return;
    if (armor <= 0) return;

    objArmorBreaking = gameManager.addArmorBreakingEffect(selfTransform.position);
    objArmorBreaking.transform.localScale = new Vector3(useableHeight, useableHeight, 1f);
    int savedArmor = armor;
    armor = savedArmor / 2;
    ctArmorBreaking = StartCoroutine(CoroutineUtils.WaitSeconds(time, () =>
     {
       armor = savedArmor;
       ctArmorBreaking = null;
       objArmorBreaking = null;
     }));
  }

  /// <summary>
  /// Saves the current speeds and zeroes them, applies damagePer on each Blink callback, then
  /// restores the saved values rather than the base ones.
  /// </summary>
  public override void Rope(float _time, float damagePer, GameObject effect)
  {
    if (ctRope != null) return;
    if (isDead) return;

    float speedAnim = animator.speed;
    float lookAgent = navAgent.lookAheadDistance;
    float speedAgent = navAgent.maxSpeed;
    isRope = true;

    animator.speed = 0;
    navAgent.lookAheadDistance = 0f;
    navAgent.maxSpeed = 0f;

    ctRope = StartCoroutine(CoroutineUtils.Blink(_time, 0.5f, (result) =>
    {
      if (!isDead && damagePer > 0)
      {
        iHealth.ApplyDamage(damagePer);
      }
    }, () =>
    {
      isRope = false;
      animator.speed = speedAnim;
      navAgent.lookAheadDistance = lookAgent;
      navAgent.maxSpeed = speedAgent;
      ctRope = null;
    }));

    txtCode = "Rope";
  }

  /// <summary>
  /// On expiry it restores speed 1 and the base move values, not the values that were active before
  /// the stun, halved while a slow runs so that its end restores them.
  /// </summary>
  public override void Stun(float time)
  {
    // A running stun blocks a new one, so a repeat stun does not extend the duration.
    if (ctStun != null) return;
    if (isDead) return;
    objStun = gameManager.addStunEffect(new Vector3(0f, 0.5f, 0f), selfTransform);

    animator.speed = 0;
    navAgent.lookAheadDistance = 0f;
    navAgent.maxSpeed = 0f;

    ctStun = StartCoroutine(CoroutineUtils.WaitSeconds(time, () =>
    {
      animator.speed = 1;
      navAgent.lookAheadDistance = _lookAheadDistance;
      navAgent.maxSpeed = moveSpeed;
      if (ctSlow != null)
      {
        animator.speed /= 2;
        navAgent.lookAheadDistance /= 2;
        navAgent.maxSpeed /= 2;
      }
      if (objStun != null)
      {
        objStun.GetComponent<IReusable>().Destroy();
        objStun = null;
      }
      ctStun = null;
    }));

    txtCode = "Stun";
  }

  /// <summary>
  /// For 10 seconds the unit targets Monster_Layer, leaves Monster_Layer itself and drops out of
  /// listCampB. TargetFinding then aims at the CampB side. The expiry puts the mask, layer and list
  /// entry back.
  /// </summary>
  public override void Hypnotize()
  {
    if (ctHypnotize != null) return;
    if (isDead) return;

    isHypnotize = true;
    target = null;
    soldierBase = null;
    hasTarget = false;
    currentState = State.Standing;

    // The mask is built as a bit shift of the layer index, so it matches only that one layer.
    targetLayerMask = (1 << LayerMask.NameToLayer("Monster_Layer"));
    gameObject.layer = LayerMask.NameToLayer("Default");
    gameManager.listCampB.Remove(gameObject);


    ctHypnotize = StartCoroutine(CoroutineUtils.WaitSeconds(10f, () =>
    {
      isHypnotize = false;
      target = null;
      soldierBase = null;
      monsterBase = null;
      hasTarget = false;
      currentState = State.Standing;
      targetLayerMask = (1 << LayerMask.NameToLayer("Soldier_Layer") | (1 << LayerMask.NameToLayer("Player_Layer")));
      gameObject.layer = LayerMask.NameToLayer("Monster_Layer");
      gameManager.listCampB.Add(gameObject);
      ctHypnotize = null;
    }));

    txtCode = "Hypnotize";
  }

  /// <summary>
  /// Deals 10 percent of max hp on each Blink callback for 10 seconds. A unit with 500 hp takes 50
  /// per tick.
  /// </summary>
  public override void Poison()
  {
    if (isDead || ctPoison != null) return;
    objPoison = PoolManager.instance.ReuseObject(gameManager.effectPoison, selfTransform.position, Quaternion.identity);
    objPoison.transform.parent = selfTransform;
    objPoison.transform.localScale = new Vector3(useableHeight, useableHeight, 1f);
    ctPoison = StartCoroutine(CoroutineUtils.Blink(10f, 1f, (result) =>
    {
      if (!isDead)
      {
        iHealth.ApplyDamage(hp * 0.1f);
      }
    }, () =>
    {
      objPoison.GetComponent<IReusable>().Destroy();
      objPoison = null;
      ctPoison = null;
    }));
  }

  /// <summary>
  /// Deals the fixed amount passed in on each Blink callback over 3 seconds.
  /// </summary>
  public override void Poison(float health)
  {
    if (ctPoison != null) return;
    if (isDead) return;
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
  /// The effect sprite is parented to the unit and scaled by useableHeight so it covers the body.
  /// </summary>
  public override void Freeze()
  {
    if (ctFreeze != null) return;
    if (isDead) return;
    objFreeze = PoolManager.instance.ReuseObject(gameManager.effectFreeze, selfTransform.position, Quaternion.identity);
    objFreeze.transform.parent = selfTransform;
    objFreeze.transform.localScale = new Vector3(useableHeight, useableHeight, 1f);
    // Re-zeroes the speeds on every tick, so anything restoring them mid-freeze is overridden. It
    // ends with speed 1 and the base values, halved while a slow runs so that its end restores
    // them.
    ctFreeze = StartCoroutine(CoroutineUtils.Blink(4f, 1f, (result) =>
    {
      if (!isDead)
      {
        animator.speed = 0;
        navAgent.lookAheadDistance = 0f;
        navAgent.maxSpeed = 0f;
      }
    }, () =>
    {
      animator.speed = 1;
      navAgent.lookAheadDistance = _lookAheadDistance;
      navAgent.maxSpeed = moveSpeed;
      if (ctSlow != null)
      {
        animator.speed /= 2;
        navAgent.lookAheadDistance /= 2;
        navAgent.maxSpeed /= 2;
      }
      ctFreeze = null;
      objFreeze.GetComponent<IReusable>().Destroy();
      objFreeze = null;
    }));

    txtCode = "Freeze";
  }

  /// <summary>
  /// Deals a flat 150 damage straight to health. It has no dead check and no coroutine.
  /// </summary>
  public override void Thunder()
  {
    iHealth.ApplyDamage(150);
  }

  public override void IncreaseDamage(float percent, float time)
  {
    // The base call runs even when a local buff is already active. Only the first buff changes
    // atkMin and atkMax here.
    base.IncreaseDamage(percent, time);
    if (ctDamage != null) return;
    objDamage = gameManager.addDamageEffect(Vector3.zero, selfTransform);
    // Raises atkMin and atkMax by the rounded percentage. atkMin 20 at 25 percent becomes 25.
    atkMin += Mathf.RoundToInt(atkMin * (percent / 100));
    atkMax += Mathf.RoundToInt(atkMax * (percent / 100));
    ctDamage = StartCoroutine(CoroutineUtils.WaitSeconds(time, () =>
    {
      // The expiry recomputes both values from the formula rather than subtracting the bonus.
      atkMin = Mathf.RoundToInt(Formula.CalcAtkMinMonster(monsterItemBase.baseAtk, GameStatic.curStageNum) * _diffMode);
      atkMax = Mathf.RoundToInt(Formula.CalcAtkMaxMonster(monsterItemBase.baseAtk, GameStatic.curStageNum) * _diffMode);
      if (objDamage != null)
      {
        objDamage.GetComponent<IReusable>().Destroy();
        objDamage = null;
      }
      ctDamage = null;
    }));
  }

  public override void IncreaseDef(float percent, float time)
  {
    base.IncreaseDef(percent, time);
    if (ctBuffDef != null) return;
    objBuffDef = gameManager.addDeffEffect(new Vector2(0f, 0.75f), selfTransform);
    objBuffDef.transform.parent = selfTransform;
    objBuffDef.transform.localScale = new Vector3(useableHeight, useableHeight, 1f);
    // The cast truncates the bonus. Armor 15 at 10 percent gains 1, reaching 16. The expiry
    // recomputes armor from the formula.
    armor = armor + (int)(armor * (percent / 100));
    ctBuffDef = StartCoroutine(CoroutineUtils.WaitSeconds(time, () =>
    {
      armor = Mathf.RoundToInt(Formula.CalcArmorMonster(monsterItemBase.baseArmor, GameStatic.curStageNum) * _diffMode);
      if (objBuffDef != null)
      {
        objBuffDef.GetComponent<IReusable>().Destroy();
        objBuffDef = null;
      }
      ctBuffDef = null;
    }));
  }

  /// <summary>
  /// The hp parameter hides the hp field, so each tick adds the amount passed in. This method does
  /// not check a running handle before starting.
  /// </summary>
  public override void RecoverHp(float time, float rate, int hp)
  {
    base.RecoverHp(time, rate, hp);
    ctRecoverHp = StartCoroutine(CoroutineUtils.Blink(time, rate, (result) =>
     {
       iHealth.AdditionHealth(hp);
     }, () =>
    {
      if (ctRecoverHp != null)
      {
        StopCoroutine(ctRecoverHp);
      }
    }));
  }

  /// <summary>
  /// Destroys pooled effect visuals and stops every effect coroutine. A stopped coroutine never
  /// runs its end callback, so speed, armor and stat restores do not happen here. OnObjectReuse
  /// resets those values instead.
  /// </summary>
  private void ResetAllEffect()
  {
    if (objPoison != null)
    {
      objPoison.GetComponent<IReusable>().Destroy();
      objPoison = null;
    }
    if (objFreeze != null)
    {
      objFreeze.GetComponent<IReusable>().Destroy();
      objFreeze = null;
    }
    if (objDamage != null)
    {
      objDamage.GetComponent<IReusable>().Destroy();
      objDamage = null;
    }
    if (objSlow != null)
    {
      objSlow.GetComponent<IReusable>().Destroy();
      objSlow = null;
    }
    if (objBuffDef != null)
    {
      objBuffDef.GetComponent<IReusable>().Destroy();
      objBuffDef = null;
    }
    if (ctPush != null)
    {
      StopCoroutine(ctPush);
      ctPush = null;
    }
    if (ctSlow != null)
    {
      StopCoroutine(ctSlow);
      ctSlow = null;
    }
    if (objArmorBreaking != null)
    {
      // The armor-breaking marker is only forgotten here, not destroyed.
      objArmorBreaking = null;
    }
    if (objStun != null)
    {
      objStun.GetComponent<IReusable>().Destroy();
      objStun = null;
    }
    if (ctStun != null)
    {
      StopCoroutine(ctStun);
      ctStun = null;
    }
    if (ctPoison != null)
    {
      StopCoroutine(ctPoison);
      ctPoison = null;
    }
    if (ctFreeze != null)
    {
      StopCoroutine(ctFreeze);
      ctFreeze = null;
    }
    if (ctDamage != null)
    {
      StopCoroutine(ctDamage);
      ctDamage = null;
    }
    if (ctBuffDef != null)
    {
      StopCoroutine(ctBuffDef);
      ctBuffDef = null;
    }
    // The hypnotize expiry will not run once the coroutine is stopped, so the layer mask and the
    // unit's own layer are restored by hand.
    if (ctHypnotize != null)
    {
      StopCoroutine(ctHypnotize);
      ctHypnotize = null;
      targetLayerMask = (1 << LayerMask.NameToLayer("Soldier_Layer") | (1 << LayerMask.NameToLayer("Player_Layer")));
      gameObject.layer = LayerMask.NameToLayer("Monster_Layer");
    }
    if (ctRope != null)
    {
      StopCoroutine(ctRope);
      ctRope = null;
    }
    if (ctArmorBreaking != null)
    {
      StopCoroutine(ctArmorBreaking);
      ctArmorBreaking = null;
    }
    if (ctRecoverHp != null)
    {
      StopCoroutine(ctRecoverHp);
      ctRecoverHp = null;
    }
  }

  /// <summary>
  /// Holds the name of the last method that changed the unit's state or agent settings. This class
  /// only writes to it.
  /// </summary>
  public string txtCode;

  /// <summary>
  /// Marks the unit so ManualAttack uses skill1, doubles the moveSpeed field, and drops the target.
  /// It then starts again from Standing. A unit already marked is left as it is.
  /// </summary>
  public void DoExplosive()
  {
    if (isBomb)
      return;
    isBomb = true;
    // A rangeNormal of 0.25 makes Update use that short range whenever the skill is not ready, so
    // the unit must get very close before attacking.
    rangeNormal = 0.25f;
    // The new moveSpeed reaches the agent only where code copies it into maxSpeed, as the Stun and
    // Freeze expiries do.
    moveSpeed *= 2f;
    target = null;
    soldierBase = null;
    hasTarget = false;
    currentState = State.Standing;
  }

}
