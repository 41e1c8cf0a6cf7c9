/*
 * Drives one pooled boss monster. OnObjectReuse rebuilds its stats from the item base, the stage
 * and the difficulty, and Update then runs one of two behaviours each frame. Before the last-wave
 * event the boss guards its start position, wandering near it and chasing soldiers that enter a
 * 3-unit circle. After that event, a None/Standing/Chasing/Attacking state machine hunts the
 * closest soldier or camp. Attacks only set animator triggers; the animation's event methods later
 * apply the hit through IAttack and answer reflected damage. Status effects run as coroutines
 * whose handles double as "already active" flags, and Dead with ResetAllEffect unwinds them.
 */
using System.Diagnostics;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class BossController : MonsterBase
{

    
    [HeaderAttribute("___Components___")]
    public Animator                 animator;              //  hoạt hình
    public PolyNavAgent             navAgent;              //  di chuyển
    public BoxCollider2D            boxCollider;           //  hitBox
    /// <summary>
    /// Facing is shown only by the sign of this transform's x scale. Flip and OnObjectReuse are the
    /// only places here that set it, and isFacing must stay in step with that sign.
    /// </summary>
    public Transform                rootMotion;            //  hướng quái
    public MonsterItemBase          monsterItemBase;       //  ItemBase

    [HeaderAttribute("___Objects___")]
    public EnumID.MonsterID         selfID;                //  ID
    public Transform                selfTransform;         //  transform của mình
    public State                    currentState;          //  trạng thái hiện tại
    public LayerMask                selfLayerMask;         //  layermask của mình
    public LayerMask                targetLayerMask;       //  layermask của mục tiêu
    public GameObject               target;                //  đối tượng
    public SoldierBase              soldierBase;           //  Lính
    /// <summary>
    /// Chooses what the distance checks measure to: 0 uses the target's live position, and 1 uses
    /// the fixed goal set when a CampA-tagged target is picked.
    /// </summary>
    public int                      typeTarget = 0;        //  0 Lính - 1 Điểm đến
    public Vector2                  goal;                  //  Vị trí tiến
    [HideInInspector]
    public bool                     isDead;                //  xác định đã chết
    [HideInInspector]
    public string                   selfTag;               //  tag của mình
    [HideInInspector]
    public float                    probIndex;             //  xác xuất đòn đánh

    [HeaderAttribute("___Properties___")]
    public float                    currentHp;             //  hp hiện tại
    public float                    hp;                    //  tổng máu
    public int                      atk;                   //  sát thương chính xác
    public int                      atkMin;                //  sát thương tối thiểu
    public int                      atkMax;                //  sát thương tối đa
    public int                      armor;                 //  giáp quái
    public float                    atkRange;              //  Tầm đánh
    public float                    atkSpeed;              //  Tốc độ đánh
    public float                    moveSpeed;             //  Tốc độ chạy
    /// <summary>
    /// A value of zero or less disables special attacks entirely. Otherwise a special fires on the
    /// first attack tick after timeElapsed reaches it.
    /// </summary>
    public float                    cdSkill;               //  Thời gian chờ kĩ năng đặc biệt
    public int                      killReward;            //  Thưởng kill

    [HeaderAttribute("___Others___")]
    public bool                     isSpecialAtk;          //  đòn đánh đặc biệt
    /// <summary>
    /// True means the boss faces left: rootMotion's x scale is negative and RaycastChecking casts
    /// toward -x.
    /// </summary>
    public bool                     isFacing;              //  hướng nhìn quái
    
    /// <summary>
    /// With 4 rays, the spacing computed in calculateDistanceBetweenRays is the collider height
    /// divided by 3.
    /// </summary>
    private int                     totalVerticalRays = 4; //  Tổng ray theo chiều cao
    public float                    verticalDistanceBetweenRays;

    /// <summary>
    /// Counts live play time since the last special attack and is reset only when a special is
    /// chosen.
    /// </summary>
    private float                   timeElapsed;           //  Biến phụ
    /// <summary>
    /// Attack timer compared with atkSpeed. Starting at 3 lets the first attack fire on the first
    /// in-range frame whenever atkSpeed is below 3.
    /// </summary>
    private float                   timeUpdate = 3;        //  Biến phụ
    /// <summary>
    /// Idle time that CaseNotLastWave accumulates before it picks the next wander point.
    /// </summary>
    private float                   timeWait;              //  Biến phụ
    /// <summary>
    /// Chasing time without a raycast hit. It starts at 0.25, so the first re-search happens after
    /// about 2.75 s of chasing.
    /// </summary>
    private float                   timeRefreshFinding = .25f;
    /// <summary>
    /// Avoidance and look-ahead values put back on the agent whenever a lock on a target is
    /// dropped. ChasingState zeroes the agent's copies while the boss attacks.
    /// </summary>
    private float                   _avoidRadius;          //  radius hiện tại
    private float                   _lookAheadDistance = 1f; // Lookahead
    
    public bool isAnimationRunning;  //  Kiểm tra có animation đang chạy
    /// <summary>
    /// Set only after a raycast hit in ChasingState. TargetFinding does nothing while it is true.
    /// </summary>
    private bool hasTarget;          //  Kiểm tra có mục tiêu
    /// <summary>
    /// Only ever set to true, and OnObjectReuse does not clear it, so a reused boss keeps the
    /// last-wave behaviour.
    /// </summary>
    private bool isLastWave;         //  kiểm tra có phải là last wave
    private RaycastHit2D raycastHit; //  Thông tin của raycast
    
    /// <summary>
    /// Captured once in Start. CaseNotLastWave uses it as the wander centre, the chase boundary and
    /// the point to return to.
    /// </summary>
    private Vector3 startPosition;   //  Vị trí ban đầu
    private Vector3 miniViewportPos; //  vị trí của quái hiện lên minimap

    /// <summary>
    /// Stat multiplier for the stage mode: 1 for Normal, 1.2 for Hard and 1.5 for Impossible. Any
    /// other mode keeps the previous value.
    /// </summary>
    private float _diffMode = 1f;

    #region Buff
    private GameObject objPoison;     //  hiệu ứng chống trị liệu
    private GameObject objFreeze;     //  hiệu ứng freeze
    private GameObject objDamage;     //  hiệu ứng buff damage

    /// <summary>
    /// Each handle is non-null while its effect runs, and the effect methods use that to ignore a
    /// second application.
    /// </summary>
    private Coroutine ctPush;      //  ct đẩy
    private Coroutine ctSlow;      //  ct làm chậm
    private Coroutine ctPoison;    //  ct chống trị liệu
    private Coroutine ctDamage;    //  ct tăng sát thương
    private Coroutine ctStun;      //  ct làm choáng
    private Coroutine ctRecoverHp; //  ct hồi máu
    private Coroutine ctFreeze;    //  ct làm đóng băng
    private Coroutine ctHypnotize;
    private Coroutine ctRope;
    #endregion

    /// <summary>
    /// Fields keep their values from the previous life of the pooled object, so this must reset
    /// every piece of combat and movement state before the boss acts again.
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

        // lấy thông số boss
        hp          = Mathf.RoundToInt(Formula.CalcHpMonster(monsterItemBase.baseHp, (int)GameStatic.curStageNum) * _diffMode);
        // Each scaled stat is the stage formula's result times _diffMode, rounded. For example, a
        // formula atk of 250 on Hard becomes 250 * 1.2 = 300.
        atk         = Mathf.RoundToInt(Formula.CalcAtkMonster(monsterItemBase.baseAtk, (int)GameStatic.curStageNum) * _diffMode);
        atkMin      = Mathf.RoundToInt(Formula.CalcAtkMinMonster(monsterItemBase.baseAtk, (int)GameStatic.curStageNum) * _diffMode);
        atkMax      = Mathf.RoundToInt(Formula.CalcAtkMaxMonster(monsterItemBase.baseAtk, (int)GameStatic.curStageNum) * _diffMode);
        armor       = Mathf.RoundToInt(Formula.CalcArmorMonster(monsterItemBase.baseArmor, (int)GameStatic.curStageNum) * _diffMode);
        // Range, speeds, skill cooldown and reward come straight from the item base and are not
        // scaled by difficulty.
        atkRange    =  monsterItemBase.atkRange;
        atkSpeed    =  monsterItemBase.atkSpeed;
        moveSpeed   =  monsterItemBase.moveSpeed;
        cdSkill     =  monsterItemBase.cdSkill;
        killReward  =  monsterItemBase.killReward;

        // Starts at full health; the field hp holds the maximum.
        currentHp = hp;
        
        // Puts back an animator speed that Slow, Rope or Freeze may have halved or zeroed in the
        // previous life.
        animator.speed  = 1f;
        
        // Agent speed tracks moveSpeed, and Freeze's end treats moveSpeed as the base value to
        // restore.
        navAgent.maxSpeed            = moveSpeed;
        navAgent.mass                = 20;
        navAgent.stoppingDistance    = .01f;
        navAgent.slowingDistance     = 0;
        navAgent.accelerationRate    = 2;
        navAgent.decelerationRate    = 0;
        navAgent.avoidRadius         = _avoidRadius;
        navAgent.lookAheadDistance   = _lookAheadDistance;
        navAgent.repath              = false;
        navAgent.restrict            = false;
        navAgent.closerPointOnInvalid= false;
        navAgent.debugPath           = false;

        isBoss                   = true;
        probIndex                = 0f;
        
        isDead                   = false;
        // isFacing false and a scale of one are set together so the facing flag matches the
        // mirror.
        isFacing                 = false;
        hasTarget                = false;
        isAnimationRunning       = false;
        
        boxCollider.enabled      = true;
        this.rootMotion.localScale     = Vector3.one;
        // Standing makes the last-wave state machine begin by looking for a target.
        currentState             = State.Standing;
        
        isRope                   = false;
        isHypnotize              = false;
        
        
        // Dead removes the boss from the minimap again.
        gameManager.minimapController.AddObjectBossToMap(this.gameObject);
    }

    /// <summary>
    /// Caches the behaviour interfaces from components on the same GameObject. The attack triggers,
    /// effects and health changes all call through them.
    /// </summary>
    private void Awake()
    {
        iReusable   = GetComponent<IReusable>();   //  tái sử dụng đối tượng
        iAttack     = GetComponent<IAttack>();     //  tấn công
        iHealth     = GetComponent<IHealth>();     //  máu và sát thương
        iDeath      = GetComponent<IDeath>();      //  hồi sinh đối tượng
        iEffect     = GetComponent<IEffect>();     //  hiệu ứng đặc biệt
    }

    /// <summary>
    /// Unity calls Start only once per instance, so the start position and ray spacing are not
    /// recomputed when the pooled object is reused.
    /// </summary>
    private void Start()
    {
        selfTransform           = this.transform;
        selfTag                 = this.gameObject.tag;
        startPosition           = this.transform.position;
        calculateDistanceBetweenRays();
    }

    /// <summary>
    /// Subscriptions exist only while the object is enabled, and OnDisable removes the same four,
    /// so a disabled pooled boss receives no game or agent events.
    /// </summary>
    private void OnEnable()
    {
        EventManager.RegisterListener(EventID.GameState.LAST_WAVE, OnGameLastWave);
        EventManager.RegisterListener(EventID.GameState.END, GameEnded);
        navAgent.OnDestinationInvalid += OnDestinationInvalid;
        navAgent.OnDestinationReached += OnDestinationReached;
    }

    private void OnDisable()
    {
        EventManager.RemoveListener(EventID.GameState.LAST_WAVE, OnGameLastWave);
        EventManager.RemoveListener(EventID.GameState.END, GameEnded);
        navAgent.OnDestinationInvalid -= OnDestinationInvalid;
        navAgent.OnDestinationReached -= OnDestinationReached;
    }

    /// <summary>
    /// Any non-null parameter sets None. Only CaseLastWave reads currentState, and in that state it
    /// keeps the boss still.
    /// </summary>
    private void GameEnded(EventParam param)
    {
        if (param != null)
            currentState = State.None;
    }

    /// <summary>
    /// Switches Update from the guard behaviour to the state machine.
    /// </summary>
    private void OnGameLastWave(EventParam param)
    {
        isLastWave = true;
    }
    
    //  ANIMATION CHẠY
    private void OnAnimationStart() => isAnimationRunning = true;

    //  ANIMATION KẾT THÚC
    private void OnAnimationEnd() => isAnimationRunning = false;

    /// <summary>
    /// Raised by Dead after the boss has left the camp list and the minimap.
    /// </summary>
    public override event System.Action OnKilled;

    /// <summary>
    /// A finished game (IsWinOrLose not -1) overrides everything, even a dead boss, by clearing the
    /// run animation and parking the agent each frame.
    /// </summary>
    private void Update()
    {
        if (GameStatic.IsWinOrLose != -1)
        {
            NoneState();
            return;
        }
        
        if(isDead)
            return;
        // timeElapsed grows only on live frames during play and serves as the special-attack
        // cooldown clock.
        timeElapsed += Time.deltaTime;
        if (!isLastWave)
            CaseNotLastWave();
        else CaseLastWave();
    }

    private void OnDestinationInvalid()
    {
        
    }

    /// <summary>
    /// On arrival, a target more than twice atkRange away along x is dropped and the agent's
    /// avoidance is restored. The distance is measured to the soldier itself, or to goal for a
    /// camp. With atkRange 1.5, a gap of 3.5 exceeds 3 and the boss returns to Standing. With no
    /// target, the run animation just stops.
    /// </summary>
    private void OnDestinationReached()
    {
        if (target)
        {
            if (MathUtils.GetDistanceX(selfTransform.position, typeTarget == 0 ? target.transform.position 
                : (Vector3) goal) > atkRange * 2)
            {
                hasTarget = false;
                target = null;
                navAgent.avoidRadius = _avoidRadius;
                navAgent.lookAheadDistance = _lookAheadDistance;
                currentState = State.Standing;
            }
        }
        else
        {
            animator.SetBool("run",false);
        }
        
    }

    #region STATE

    /// <summary>
    /// Trường hợp không phải last wave
    /// </summary>
    private void CaseNotLastWave()
    {
        // The guard scan is a circle of radius 3 around centerPoint on the target layers. col is
        // the collider it returns, or null if none is found.
        var col = Physics2D.OverlapCircle(centerPoint, 3f , targetLayerMask);
                if (col == null)
                {
                    // After more than 3 s of finding nobody, the boss walks to a random point
                    // within 1.2 units of its start position.
                    timeWait += Time.deltaTime;
                    if (timeWait > 3)
                    {
                        timeWait = 0;
                        var wanderPos = (Vector2) startPosition + Random.insideUnitCircle * 1.2f;
                        navAgent.SetDestination(wanderPos);
                        animator.SetBool("run", true);
                    }
                    // Facing follows the sign of the agent's horizontal movement; a zero x
                    // component leaves it unchanged.
                    if (navAgent.movingDirection.x < 0 && !isFacing)
                    {
                        Flip();
                    }
                    else if (navAgent.movingDirection.x > 0 && isFacing)
                    {
                        Flip();
                    }
                }
                else
                {
                    // An existing target is kept even when the scan finds a collider. The death
                    // handler is removed before it is added, so it is never registered twice.
                    if (target == null)
                    {
                        target      = col.gameObject;
                        soldierBase = target.GetComponent<SoldierBase>();
                        soldierBase.iDeath.OnKilled -= OnTargetDeath;
                        soldierBase.iDeath.OnKilled += OnTargetDeath;
                    }
                }
                
                //  Chasing
                if (target != null)
                {
                    // The chase is held on a leash: a target more than 3 units left of the start x
                    // sends the boss home. With start x 10, a target at 6.5 fails the test 6.5 >
                    // 7.
                    if (target.transform.position.x > (startPosition.x - 3f))
                    {      
                        // Outside atkRange along x, the boss runs at the target. Inside it, the
                        // boss stops and waits on the attack timer.
                        if (MathUtils.GetDistanceX(selfTransform.position, target.transform.position) > atkRange)
                        {
                            animator.SetBool("run", true);
                            navAgent.SetDestination(target.transform.position);
                        }
                        else
                        {
                            animator.SetBool("run", false);
                            timeUpdate += Time.deltaTime;
                            // Each time timeUpdate exceeds atkSpeed, one attack is chosen. With
                            // atkSpeed 1.5 and cdSkill 8, attacks come about every 1.5 s, and the
                            // first one at least 8 s after the last special is a special, which
                            // restarts timeElapsed.
                            if (timeUpdate > atkSpeed)
                            {
                                timeUpdate = 0;
                                if (cdSkill <= 0)
                                {
                                    isSpecialAtk = false;
                                    ManualAttack();
                                }
                                else
                                {
                                    if (timeElapsed < cdSkill)
                                    {
                                        isSpecialAtk = false;
                                        ManualAttack();
                                    }
                                    else
                                    {
                                        timeElapsed = 0;
                                        isSpecialAtk = true;
                                        SpecialAttack();
                                    }
                                }
                            }
                            else
                            {
                                // Between attacks, the agent is parked on its own position so it
                                // does not keep sliding.
                                navAgent.SetDestination(selfTransform.position);
                            }
                        }

                        if (navAgent.movingDirection.x < 0 && !isFacing)
                        {
                            Flip();
                        }
                        else if (navAgent.movingDirection.x > 0 && isFacing)
                        {
                            Flip();
                        }
                    }
                    else
                    {
                        // Home counts as reached within 0.05 units along x. The target is then
                        // released, and timeUpdate goes back to 3 so the next engagement can
                        // attack at once.
                        if (MathUtils.GetDistanceX(selfTransform.position, startPosition) > 0.05f)
                        {
                            animator.SetBool("run", true);
                            navAgent.SetDestination(startPosition);
                        }
                        else
                        {
                            animator.SetBool("run", false);
                            navAgent.SetDestination(selfTransform.position);
                            target      = null;
                            soldierBase = null;
                            timeUpdate = 3;
                        }
                    }
                }
    }
    
    //  ManualAttack
    private void ManualAttack()
    {
        // Only animator triggers are set here; damage happens later in the Trigger methods or
        // EventAttack, called from the animation. An ID with an empty case, or with no case,
        // starts no attack animation.
        switch (selfID)
        {
            case EnumID.MonsterID.ID_12018: 
            {
                // A zero result from RandomUtils.Choose over two equal weights selects atk1, and
                // anything else selects atk2. The other two-attack IDs repeat this pattern.
                if (RandomUtils.Choose(new float[] {50, 50}) == 0)
                {
                    animator.SetTrigger("atk1");
                }
                else
                {
                    animator.SetTrigger("atk2");
                }
                break;
            }
            case EnumID.MonsterID.ID_13006:
            {
                if (RandomUtils.Choose(new float[] {50, 50}) == 0)
                {
                    animator.SetTrigger("atk1");
                }
                else
                {
                    animator.SetTrigger("atk2");
                }
                break;
            }
            case EnumID.MonsterID.ID_13007:
            {
                if (RandomUtils.Choose(new float[] {50, 50}) == 0)
                {
                    animator.SetTrigger("atk1");
                }
                else
                {
                    animator.SetTrigger("atk2");
                }
                break;
            }
            case EnumID.MonsterID.ID_13016:
            {
                if (RandomUtils.Choose(new float[] {50, 50}) == 0)
                {
                    animator.SetTrigger("atk1");
                }
                else
                {
                    animator.SetTrigger("atk2");
                }
                break;
            }
            case EnumID.MonsterID.ID_13018:
            {
                if (RandomUtils.Choose(new float[] {50, 50}) == 0)
                {
                    animator.SetTrigger("atk1");
                }
                else
                {
                    animator.SetTrigger("atk2");
                }
                break;
            }
            case EnumID.MonsterID.ID_20001:
            {
                animator.SetTrigger("atk1");
                break;
            }
            case EnumID.MonsterID.ID_20002:
            {
                animator.SetTrigger("atk1");
                break;
            }
            case EnumID.MonsterID.ID_20003:
            {
                animator.SetTrigger("atk1");
                break;
            }
            case EnumID.MonsterID.ID_20004:
            {
                break;
            }
            case EnumID.MonsterID.ID_20005:
            {
                break;
            }
            case EnumID.MonsterID.ID_20007:
            {
                break;
            }
            case EnumID.MonsterID.ID_20008:
            {
                if (RandomUtils.Choose(new float[] {50, 50}) == 0)
                {
                    animator.SetTrigger("atk1");
                }
                else
                {
                    animator.SetTrigger("atk2");
                }
                break;
            }
            case EnumID.MonsterID.ID_20009:
            {
                break;
            }
            case EnumID.MonsterID.ID_20010:
            {
                if (RandomUtils.Choose(new float[] {50, 50}) == 0)
                {
                    animator.SetTrigger("atk1");
                }
                else
                {
                    animator.SetTrigger("atk2");
                }
                break;
            }
            case EnumID.MonsterID.ID_20011:
            {
                break;
            }
            case EnumID.MonsterID.ID_20012:
            {
                break;
            }
            case EnumID.MonsterID.ID_20013:
            {
                break;
            }
            case EnumID.MonsterID.ID_20014:
            {
                animator.SetTrigger("atk1");
                break;
            }
            case EnumID.MonsterID.ID_20015:
            {
                break;
            }
            case EnumID.MonsterID.ID_20016:
            {
                animator.SetTrigger("atk1");
                break;
            }
            case EnumID.MonsterID.ID_20017:
            {
                break;
            }
            case EnumID.MonsterID.ID_20018:
            {
                break;
            }
            case EnumID.MonsterID.ID_20019:
            {
                break;
            }
            case EnumID.MonsterID.ID_20020:
            {
                break;
            }
            case EnumID.MonsterID.ID_20021:
            {
                break;
            }
            case EnumID.MonsterID.ID_20022:
            {
                break;
            }
            case EnumID.MonsterID.ID_20023:
            {
                break;
            }
            case EnumID.MonsterID.ID_20033:
            {
                break;
            }
        }
    }

    //  SpecialAttack
    private void SpecialAttack()
    {
        // Several IDs reuse their normal atk triggers here. For them, a special differs from a
        // normal attack only in isSpecialAtk being true.
        switch (selfID)
        {
            case EnumID.MonsterID.ID_12018: 
            {
                // One roll splits three ways: above 0.66 gives skill1, above 0.33 gives skill2,
                // and the rest gives skill3. A roll of 0.5 picks skill2.
                var roll = Random.value;
                if (roll > 0.66f)
                {
                    animator.SetTrigger("skill1");
                }
                else if (roll > 0.33f)
                {
                    animator.SetTrigger("skill2");
                }
                else
                {
                    animator.SetTrigger("skill3");
                }
                break;
            }
            case EnumID.MonsterID.ID_13006:
            {
                if (RandomUtils.Choose(new float[] {50, 50}) == 0)
                {
                    animator.SetTrigger("atk1");
                }
                else
                {
                    animator.SetTrigger("atk2");
                }
                break;
            }
            case EnumID.MonsterID.ID_13007:
            {
                if (RandomUtils.Choose(new float[] {50, 50}) == 0)
                {
                    animator.SetTrigger("atk1");
                }
                else
                {
                    animator.SetTrigger("atk2");
                }
                break;
            }
            case EnumID.MonsterID.ID_13016:
            {
                if (RandomUtils.Choose(new float[] {50, 50}) == 0)
                {
                    animator.SetTrigger("atk1");
                }
                else
                {
                    animator.SetTrigger("atk2");
                }
                break;
            }
            case EnumID.MonsterID.ID_20001:
            {
                animator.SetTrigger("atk1");
                break;
            }
            case EnumID.MonsterID.ID_20002:
            {
                animator.SetTrigger("atk1");
                break;
            }
            case EnumID.MonsterID.ID_20003:
            {
                animator.SetTrigger("atk1");
                break;
            }
            case EnumID.MonsterID.ID_20004:
            {
                break;
            }
            case EnumID.MonsterID.ID_20005:
            {
                break;
            }
            case EnumID.MonsterID.ID_20007:
            {
                break;
            }
            case EnumID.MonsterID.ID_20008:
            {
                if (RandomUtils.Choose(new float[] {50, 50}) == 0)
                {
                    animator.SetTrigger("atk1");
                }
                else
                {
                    animator.SetTrigger("atk2");
                }
                break;
            }
            case EnumID.MonsterID.ID_20009:
            {
                break;
            }
            case EnumID.MonsterID.ID_20010:
            {
                if (RandomUtils.Choose(new float[] {50, 50}) == 0)
                {
                    animator.SetTrigger("atk1");
                }
                else
                {
                    animator.SetTrigger("atk2");
                }
                break;
            }
            case EnumID.MonsterID.ID_20011:
            {
                break;
            }
            case EnumID.MonsterID.ID_20012:
            {
                break;
            }
            case EnumID.MonsterID.ID_20013:
            {
                break;
            }
            case EnumID.MonsterID.ID_20014:
            {
                break;
            }
            case EnumID.MonsterID.ID_20015:
            {
                break;
            }
            case EnumID.MonsterID.ID_20016:
            {
                animator.SetTrigger("atk1");
                break;
            }
            case EnumID.MonsterID.ID_20017:
            {
                break;
            }
            case EnumID.MonsterID.ID_20018:
            {
                break;
            }
            case EnumID.MonsterID.ID_20019:
            {
                break;
            }
            case EnumID.MonsterID.ID_20020:
            {
                break;
            }
            case EnumID.MonsterID.ID_20021:
            {
                break;
            }
            case EnumID.MonsterID.ID_20022:
            {
                break;
            }
            case EnumID.MonsterID.ID_20023:
            {
                break;
            }
            case EnumID.MonsterID.ID_20033:
            {
                break;
            }
        }
    }

    //  EV_TriggerAttack1
    private void TriggerAttack1()
    {
        // After the hit is applied, a reflecting target sends half of atk back to this boss; with
        // atk 200, that is 100. TriggerAttack2, TriggerAttack3 and the skill triggers follow the
        // same rule.
        iAttack.Attack1();
        if (soldierBase)
        {
            if(soldierBase.isReflect)
                soldierBase.ReflectDamage(this.gameObject,atk * 0.5f);    
        }
    }

    //  EV_TriggerAttack2
    private void TriggerAttack2()
    {
        iAttack.Attack2();
        if (soldierBase)
        {
            if(soldierBase.isReflect)
                soldierBase.ReflectDamage(this.gameObject,atk * 0.5f);    
        }
    }

    //  EV_TriggerAttack3
    private void TriggerAttack3()
    {
        iAttack.Attack3();
        if (soldierBase)
        {
            if(soldierBase.isReflect)
                soldierBase.ReflectDamage(this.gameObject,atk * 0.5f);    
        }
    }

    //  EV_TriggerSkill1
    private void TriggerSkill1()
    {
        // Skill hits reflect the same half of atk as normal hits. The atkMin and atkMax bonuses
        // from IncreaseDamage do not enter this value.
        iAttack.Skill1();
        if (soldierBase)
        {
            if(soldierBase.isReflect)
                soldierBase.ReflectDamage(this.gameObject,atk * 0.5f);  
        }
    }

    //  EV_TriggerSkill2
    private void TriggerSkill2()
    {
        iAttack.Skill2();
        if (soldierBase)
        {
            if(soldierBase.isReflect)
                soldierBase.ReflectDamage(this.gameObject,atk * 0.5f);  
        }
    }

    //  EV_TriggerSkill3
    private void TriggerSkill3()
    {
        iAttack.Skill3();
        if (soldierBase)
        {
            if(soldierBase.isReflect)
                soldierBase.ReflectDamage(this.gameObject,atk * 0.5f);  
        }
    }

    /// <summary>
    /// Trường hợp đang last wave
    /// </summary>
    private void CaseLastWave()
    {
        // Calls one state method per frame. States change only inside those methods and in the
        // event handlers, so a new state acts from the next frame.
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

    //  Flip
    private void Flip()
    {
        // Toggles the flag and mirrors rootMotion's x scale together, so calling it twice restores
        // the original facing.
        isFacing = !isFacing;
        Vector3 scale = rootMotion.localScale;
        scale.x *= -1;
        rootMotion.localScale = scale;
    }

    #region ******** Xử lí chết ********

    //   Dead
    public void Dead()
    {
        // isDead is set first so Update stops from the next frame. The collider is disabled so
        // physics queries no longer find the boss.
        SoundManager.Play("DeadSFX");
        isDead            = true;
        target            = null;
        boxCollider.enabled = false;
        animator.SetTrigger("dead");
        // The agent is parked while the dead animation plays, and EventDeadComplete releases the
        // object afterwards.
        navAgent.SetDestination(selfTransform.position);
        gameManager.listCampB.Remove(this.gameObject);
        gameManager.minimapController.RemoveObjectInMap(this.gameObject);
        OnKilled?.Invoke();
        // Effects are unwound last, after the boss has left listCampB, so ending hypnosis here
        // does not put it back in that list.
        ResetAllEffect();
    }

    #endregion
    
    /// <summary>
    /// Raycas cho target
    /// </summary>
    private bool RaycastChecking()
    {
        // Casts totalVerticalRays rays of length atkRange in the facing direction, stacked upward
        // from the pivot by verticalDistanceBetweenRays. The first hit returns true and leaves its
        // details in raycastHit.
        var isHit = false;
        Vector2 direction = !isFacing ? Vector2.right : -Vector2.right;
        for (int i = 0; i < totalVerticalRays; i++)
        {
            Vector2 rayOriginPoint = new Vector2(selfTransform.position.x, selfTransform.position.y + i * verticalDistanceBetweenRays);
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
    /// A null object clears target and returns early, leaving soldierBase as it was. Removing the
    /// handler before adding it keeps OnTargetDeath registered at most once on the same soldier.
    /// </summary>
    public void TargetableObject(GameObject obj)
    {
        target      = obj;
        if (target == null)
            return;
        soldierBase = target.GetComponent<SoldierBase>();
        soldierBase.OnKilled -= OnTargetDeath;
        soldierBase.OnKilled += OnTargetDeath;
    }

    private void TargetFinding()
    {
        // Searching happens only when no target is locked and no animation is running.
        if (!hasTarget && !isAnimationRunning)
        {
            TargetableObject(gameManager.FindClosestSoldier(this.gameObject)); 
            if (target != null)
            {
                // A CampA-tagged target is treated as a destination. goal sits 0.2 to its right
                // and a random 0 to 1.4 below it, and stays fixed for this chase.
                if (target.CompareTag("CampA"))
                {
                    typeTarget = 1;
                    goal = target.transform.position + new Vector3(.2f, Random.Range(-1.4f, 0f));
                }
                else
                {
                    typeTarget = 0;
                }
                
                currentState = State.Chasing;
            } 
        }
    }

    /// <summary>
    /// The boss holds still by making the agent's destination its own current position.
    /// </summary>
    private void NoneState()
    {
        animator.SetBool("run", false);
        navAgent.SetDestination(selfTransform.position);
    }

    private void StandingState()
    {
        animator.SetBool("run", false);
        navAgent.SetDestination(selfTransform.position);
        // Standing idles and retries the search every frame until TargetFinding moves it to
        // Chasing.
        TargetFinding();
    }

    private void ChasingState()
    {
        // Movement waits for a running animation to finish.
        if(isAnimationRunning)
            return;
        
        if (target == null)
        {
            currentState = State.Standing;
            return;
        }
        animator.SetBool("run", true);
        // Camp targets are approached at the fixed goal, and soldiers at their live position.
        if (typeTarget == 1)
        {
            navAgent.SetDestination(goal);
        }
        else
        {
            navAgent.SetDestination(target.transform.position);
        }

        if (navAgent.movingDirection.x < 0 && !isFacing)
        {
            Flip();
        }
        else if (navAgent.movingDirection.x > 0 && isFacing)
        {
            Flip();
        }

        // Until a ray hits, the boss keeps moving. A hit locks the target, stops the agent and
        // zeroes avoidance and look-ahead, so the boss holds its spot while it attacks.
        if (hasTarget == false)
        {
            if (RaycastChecking())
            {
                hasTarget = true;
                navAgent.Stop();
                navAgent.avoidRadius = 0;
                navAgent.lookAheadDistance = 0;
                currentState = State.Attacking;
            }
            else
            {
                // Without a hit, after more than 3 s the target is dropped and searched for again.
                // The loop body resets the counter to 0, so it runs at most once per frame.
                timeRefreshFinding += Time.deltaTime;
                while (timeRefreshFinding > 3f)
                {
                    timeRefreshFinding = 0;
                    target      = null;
                    soldierBase = null;
                    TargetFinding();
                }
            }
        }
    }

    private void AttackingState()
    {
        // Nothing changes while an attack animation plays, so the attack timer below also pauses.
        if(isAnimationRunning)
            return;
        
        animator.SetBool("run", false);
        navAgent.SetDestination(selfTransform.position);
        
        
        // The lock is lost when no ray hits or the x gap passes twice atkRange, using the same
        // reset as OnDestinationReached.
        if (!RaycastChecking() || MathUtils.GetDistanceX(selfTransform.position, typeTarget == 0 ? target.transform.position 
            : (Vector3) goal) > atkRange * 2)
        {
            hasTarget = false;
            target = null;
            navAgent.avoidRadius = _avoidRadius;
            navAgent.lookAheadDistance = _lookAheadDistance;
            currentState = State.Standing;
        }
        
        // Uses the same cadence and special-attack rule as the guard behaviour in CaseNotLastWave.
        timeUpdate += Time.deltaTime;
        if (timeUpdate > atkSpeed)
        {
            timeUpdate = 0;
            if (cdSkill <= 0)
            {
                isSpecialAtk = false;
                ManualAttack();
            }
            else
            {
                if (timeElapsed < cdSkill)
                {
                    isSpecialAtk = false;
                    ManualAttack();
                }
                else
                {
                    timeElapsed = 0;
                    isSpecialAtk = true;
                    SpecialAttack();
                }
            }
            
        }
    }

    //  EventAtack
    private void EventAttack()
    {
        // probIndex is truncated to an int, so 2.7 maps to Attack3; values outside 0 to 5 call
        // nothing. Reflection here sends back atkMax rather than half of atk.
        switch ((int) probIndex)
        {
            case 0:
                iAttack.Attack1();
                break;
            case 1:
                iAttack.Attack2();
                break;
            case 2:
                iAttack.Attack3();
                break;
            case 3:
                iAttack.Skill1();
                break;
            case 4:
                iAttack.Skill2();
                break;
            case 5:
                iAttack.Skill3();
                break;
        }
        if (soldierBase)
        {
            if (soldierBase.isReflect) {
                soldierBase.ReflectDamage(gameObject,atkMax);
            }
        }
    }

    //  EV_DeadComplete
    private void EventDeadComplete()
    {
        // Runs once the dead animation has finished; Dead leaves the object in place until then.
        this.Destroy();
    }

    //  OnTargetDeath
    private void OnTargetDeath()
    {
        // Subscribed to the target soldier's kill event. It undoes the lock the same way as losing
        // range and sends the state machine back to Standing, while soldierBase is kept.
        target              = null;
        hasTarget           = false;
        navAgent.avoidRadius= _avoidRadius;
        navAgent.lookAheadDistance   = _lookAheadDistance;
        currentState        = State.Standing;
    }

    /// <summary>
    /// Tính khoảng cách raycast
    /// </summary>
    private void calculateDistanceBetweenRays()
    {
        // Sizes are in world units, scaled by the absolute transform scale so a mirrored transform
        // still gives positive values. For example, size.y 1.2 at scale 1 gives spacing 1.2 / 3 =
        // 0.4 and rays at offsets 0, 0.4, 0.8 and 1.2.
        float colliderUsableHeight = boxCollider.size.y * Mathf.Abs(transform.localScale.y);
        float colliderUsableWidth = boxCollider.size.x * Mathf.Abs(transform.localScale.x);
        // The doubled sizes go into the base-class fields useableHeight and useableWidth. Poison
        // and Freeze scale their effect objects by useableHeight.
        useableHeight = colliderUsableHeight * 2;
        useableWidth = colliderUsableWidth * 2;
        verticalDistanceBetweenRays = colliderUsableHeight / (totalVerticalRays - 1);
    }

    #endregion

    public override Vector2 centerPoint
    {
        // The centre is one ray spacing above the pivot; with spacing 0.4, the guard scan is
        // centred 0.4 above the boss's position.
        get { return new Vector2(selfTransform.position.x, selfTransform.position.y + verticalDistanceBetweenRays); }
    }

    #region Override Method
    public override void RecoverHp(float time, float rate, int hp)
    {
        // Each tick adds the hp parameter through iHealth; that parameter hides the hp field. The
        // end delegate stops the coroutine stored in ctRecoverHp.
        base.RecoverHp(time, rate, hp);
        ctRecoverHp = StartCoroutine(CoroutineUtils.Blink(time, rate, delegate(bool bValue)
        {
            iHealth.AdditionHealth(hp);
        }, delegate
        {
            if(ctRecoverHp!=null)
                StopCoroutine(ctRecoverHp);
        }));
    }
    
    public override void Slow()
    {
        // Ignored while already slowed or dead. Halving and later doubling are relative, so a
        // value changed in between is scaled rather than restored: maxSpeed 2 becomes 1, and
        // doubling returns it to 2.
        if (ctSlow != null) 
            return;
        
        if (isDead)
            return;

        animator.speed /= 2;
        navAgent.lookAheadDistance /= 2;
        navAgent.maxSpeed /= 2;
        ctSlow = StartCoroutine(CoroutineUtils.WaitSeconds(3, delegate
        {
            // Runs after 3 s; clearing ctSlow lets a later Slow apply again.
            animator.speed *= 2;
            navAgent.lookAheadDistance *= 2;
            navAgent.maxSpeed *= 2;
            ctSlow = null;
        }));
    }

    public override void PushAndSlow()
    {
        if (ctPush != null)
            return;
        
        if (isDead)
            return;
        
        // Each step sets the position from the saved origin, moving it up to one unit along x
        // opposite to facing: a boss facing left is pushed toward +x. Slow follows when the push
        // ends.
        var originPos = transform.position;
        ctPush = StartCoroutine(CoroutineUtils.Lerp(0.5f, 0, 1, delegate(float value)
        {
            transform.position = originPos + new Vector3(isFacing ? value : -value, 0f);
        }, delegate
        {
            Slow();
            ctPush = null;
        }));
    }

    public override void Rope(float _time, float damagePer, GameObject effect)
    {
        if (ctRope != null)
            return;
        
        if (isDead)
            return;

        // The current values are saved, not the base ones, so the end puts back whatever speed was
        // in force when the rope began, including a slow.
        var speedAnim = animator.speed;
        var lookAgent = navAgent.lookAheadDistance;
        var speedAgent = navAgent.maxSpeed;
        isRope = true;
        animator.speed = 0;
        navAgent.lookAheadDistance = 0;
        navAgent.maxSpeed = 0;
        // Damage is applied on each 0.5 s tick for the rope's duration, only while the boss is
        // alive.
        ctRope = StartCoroutine(CoroutineUtils.Blink(_time, 0.5f, delegate(bool result)
        {
            if (!isDead)
            {
                iHealth.ApplyDamage(damagePer);
            }
        }, delegate
        {
            isRope = false;
            animator.speed = speedAnim;
            navAgent.lookAheadDistance = lookAgent;
            navAgent.maxSpeed = speedAgent;
            ctRope = null;
        }));
    }
    
    public override void Hypnotize()
    {
        if (ctHypnotize != null)
            return;
        
        if (isDead)
            return;
        
        // For 10 s the boss changes sides. It targets Monster_Layer, leaves its own layer and
        // listCampB, and drops any current target. The end restores Soldier_Layer plus
        // Player_Layer as targets and Monster_Layer as its layer, then rejoins listCampB.
        isHypnotize = true;
        target = null;
        hasTarget = false;
        currentState = State.Standing;
        targetLayerMask.value = 1 << LayerMask.NameToLayer("Monster_Layer");
        gameObject.layer = LayerMask.NameToLayer("Default");
        gameManager.listCampB.Remove(gameObject);
        ctHypnotize = StartCoroutine(CoroutineUtils.WaitSeconds(10, delegate
        {
            isHypnotize = false;
            target = null;
            hasTarget = false;
            currentState = State.Standing;
            targetLayerMask.value = new LayerMask()
            {
                value = 1 << LayerMask.NameToLayer("Soldier_Layer") | 1 << LayerMask.NameToLayer("Player_Layer")
            };
            gameObject.layer = LayerMask.NameToLayer("Monster_Layer");
            gameManager.listCampB.Add(gameObject);
            ctHypnotize = null;
        }));
    }

    public override void IncreaseDamage(float percent, float time)
    {
        // The base call runs on every call, but the local bonus applies only once at a time. Each
        // bound grows by the rounded percent: atkMin 100 with 30 percent becomes 130.
        base.IncreaseDamage(percent, time);
        if (ctDamage != null)
            return;

        objDamage = gameManager.addDamageEffect(Vector3.zero, selfTransform);
        this.atkMin += Mathf.RoundToInt(this.atkMin * (percent / 100f));
        this.atkMax += Mathf.RoundToInt(this.atkMax * (percent / 100f));
        ctDamage = StartCoroutine(CoroutineUtils.WaitSeconds(time, delegate
        {
            // The end recomputes both bounds from the stage formula instead of subtracting the
            // bonus.
            this.atkMin = Mathf.RoundToInt(Formula.CalcAtkMinMonster(monsterItemBase.baseAtk, (int)GameStatic.curStageNum) * _diffMode);
            this.atkMax = Mathf.RoundToInt(Formula.CalcAtkMaxMonster(monsterItemBase.baseAtk, (int)GameStatic.curStageNum) * _diffMode);
            if (objDamage != null)
            {
                objDamage.GetComponent<IReusable>().Destroy();
                objDamage = null;
            }

            ctDamage = null;
        }));
    }

    public override void Poison()
    {
        if (ctPoison != null)
            return;
        
        if (isDead)
            return;
        
        // The effect object is parented to the boss and scaled by useableHeight in both x and y.
        objPoison = PoolManager.instance.ReuseObject(gameManager.effectPoison, selfTransform.position, Quaternion.identity);
        objPoison.transform.parent = selfTransform;
        objPoison.transform.localScale = new Vector3(useableHeight, useableHeight, 1);
        // Each 1 s tick over 8 s deals 20 percent of current health, so the damage shrinks: 1000
        // hp takes 200, then 160 from 800.
        ctPoison = StartCoroutine(CoroutineUtils.Blink(8f, 1f, delegate(bool result)
        {
            if (!isDead)
            {
                iHealth.ApplyDamage(currentHp * 0.2f);
            }
        }, delegate
        {
            if (objPoison != null)
            {
                objPoison.GetComponent<IReusable>().Destroy();
                objPoison = null;
            }

            ctPoison = null;
        }));
    }

    public override void Freeze()
    {
        if (ctFreeze != null)
            return;
        
        if (isDead)
            return;

        // Handles the effect object the same way as Poison. A second freeze, or one on a dead
        // boss, is ignored.
        objFreeze = PoolManager.instance.ReuseObject(gameManager.effectFreeze, selfTransform.position,
            Quaternion.identity);
        objFreeze.transform.parent = selfTransform;
        objFreeze.transform.localScale = new Vector3(useableHeight, useableHeight, 1);
        // The speeds are zeroed again on every tick for 4 seconds. The end sets them to the base
        // values (1, _lookAheadDistance, moveSpeed), not to the values held before the freeze,
        // halved while a slow runs so that its end restores them.
        ctFreeze = StartCoroutine(CoroutineUtils.Blink(4, 1f, delegate(bool result)
        {
            if (!isDead)
            {
                animator.speed = 0;
                navAgent.lookAheadDistance = 0;
                navAgent.maxSpeed = 0;
            }
        }, delegate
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
            if (objFreeze != null)
            {
                objFreeze.GetComponent<IReusable>().Destroy();
                objFreeze = null;
            }
            ctFreeze = null;
        }));
    }
    public override void Thunder()
    {
        // Flat 150 damage, with no cooldown or dead check of its own.
        iHealth.ApplyDamage(150f);
    }
    #endregion
    
    /// <summary>
    /// Reset hiệu ứng
    /// </summary>
    private void ResetAllEffect()
    {
        // Effect objects go back through their IReusable component, and the fields are cleared so
        // a reused boss starts with none.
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
        
        
        // Clearing a handle does not stop its coroutine. Only ctHypnotize, whose end would put the
        // dead boss back in listCampB, and ctRecoverHp are actually stopped here.
        if(ctPush != null)
            ctPush = null;
        if(ctSlow != null)
            ctSlow = null;
        if(ctStun != null)
            ctStun = null;
        if(ctPoison != null)
            ctPoison = null;
        if(ctFreeze != null)
            ctFreeze = null;
        if(ctDamage != null)
            ctDamage = null;
        if(ctHypnotize != null)
        {
            StopCoroutine(ctHypnotize);
            ctHypnotize = null;
            // Layers are restored directly because a stopped coroutine never runs its end
            // delegate.
            targetLayerMask.value = 1 << LayerMask.NameToLayer("Soldier_Layer") | 1 << LayerMask.NameToLayer("Player_Layer");
            gameObject.layer = LayerMask.NameToLayer("Monster_Layer");
        }
        if(ctRope != null)
            ctRope = null;
        if(ctRecoverHp != null)
            StopCoroutine(ctRecoverHp);
        
    }
    
    /// <summary>
    /// The Conditional attribute removes every call to this method unless DEBUG_RAYS is defined.
    /// </summary>
    [Conditional("DEBUG_RAYS")]
    private void DrawRay(Vector3 start, Vector3 dir, Color color)
    {
        UnityEngine.Debug.DrawRay(start, dir, color);
    }

    /// <summary>
    /// States of the last-wave state machine. None keeps the boss still and is entered only through
    /// GameEnded.
    /// </summary>
    public enum State
    {
        None,
        Standing,
        Chasing,
        Attacking
    }
}
