/*
 * A summoned attacker lives for a fixed time after each spawn. While alive it scans a circle
 * around its pivot for an enemy, turns to face it, and fires its "atk1" animation on a timer.
 * Animation events then call OnAttackTrigger, which shows a pooled bullet and applies damage
 * directly, and OnDeadTrigger, which deactivates the object. OnObjectReuse must run on each spawn,
 * since it resets stats and state and schedules Dead. target, monsterBase and _soldierBase are
 * cleared together whenever the target is killed, goes out of range, or the unit dies. PvP mode
 * decides whether a SoldierBase or a MonsterBase is sought and hit.
 */
using UnityEngine;

public class Controller91006 : MonoBehaviour, IReusable
{
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private Transform rootMotion;
    [SerializeField]
    private Transform centerPivot;
    [SerializeField]
    public LayerMask targetLayerMask;
    [SerializeField]
    private GameObject bullet;
    [SerializeField]
    private GameObject target;
    [SerializeField]
    private MonsterBase monsterBase;
    [SerializeField]
    private SoldierBase _soldierBase;

    private const string ANIMATOR_DEAD_TRIGGER = "dead";
    private const string ANIMATOR_ATK1_TRIGGER = "atk1";
    private bool isFacing;
    private bool isDead;
    private Collider2D overlapCircle;
    public int atk;
    public float atkSpeed;
    public float atkRange;
    public float lookRange;
    /// <summary>
    /// Starts above atkSpeed (1.6), so on the first spawn the first frame with a target triggers an
    /// attack at once instead of waiting a full interval.
    /// </summary>
    private float timeUpdate = 2;
    private float timeLive = 30f;

    public void OnObjectReuse()
    {
        // Attack is rebuilt from the selected hero's current level on every reuse, so a level
        // change takes effect on the next spawn.
        atk = Formula.CalcAtkHero(475, 1.057f, GameStatic.HeroPrefs[(int)GameStatic.heroSelected].Level);
        atkSpeed = 1.6f;
        atkRange = 3f;
        lookRange = 3f;
        isDead = false;
        target = null;
        monsterBase = null;
        _soldierBase = null;
        // Dead runs 30 seconds after each reuse; this is the only place that ends the unit's life
        // in this class.
        Invoke("Dead", timeLive);
    }

    void Start()
    {
        // Pool of 10 bullets under the parent; OnAttackTrigger's ReuseObject depends on this pool
        // existing.
        PoolManager.instance.CreatePool(bullet, 10, transform.parent);
    }

    void Dead()
    {
        isDead = true;
        target = null;
        monsterBase = null;
        _soldierBase = null;
        // The dead animation is expected to fire OnDeadTrigger, which deactivates the object so
        // the pool can reuse it.
        animator.SetTrigger(ANIMATOR_DEAD_TRIGGER);
    }

    void Update()
    {
        if (isDead)
        {
            return;
        }
        if (target == null)
        {
            // The first collider in range that is not CampB and carries what this mode hits: a
            // SoldierBase in PvP, otherwise a MonsterBase that is not a tower.
            overlapCircle = System.Array.Find(Physics2D.OverlapCircleAll(centerPivot.position, lookRange, targetLayerMask), c => !c.CompareTag("CampB")
                && (GameStatic.isPVPMode ? c.GetComponent<SoldierBase>() != null : c.GetComponent<MonsterBase>() != null && !c.GetComponent<MonsterBase>().isTower));
            if (overlapCircle && !overlapCircle.CompareTag("CampB"))
            {
                target = overlapCircle.gameObject;
                if (GameStatic.isPVPMode)
                {
                    if (target.GetComponent<SoldierBase>() != null)
                    {
                        _soldierBase = target.GetComponent<SoldierBase>();
                        // OnKilled lets a killed target clear the references straight away, so the
                        // next Update scans again.
                        _soldierBase.OnKilled += OnTargetDeath;
                        // isFacing true means rootMotion is mirrored to face left. Example: self
                        // at x=5, target at x=2, not facing → Flip, isFacing becomes true.
                        if (target.transform.position.x < transform.position.x && !isFacing) // left
                        {
                            Flip();
                        }
                        else if (target.transform.position.x > transform.position.x && isFacing)
                        {
                            Flip();
                        }
                    }
                }
                else
                {
                    if (target.GetComponent<MonsterBase>() != null && !target.GetComponent<MonsterBase>().isTower)
                    {
                        monsterBase = target.GetComponent<MonsterBase>();
                        monsterBase.OnKilled += OnTargetDeath;
                        if (target.transform.position.x < transform.position.x && !isFacing) // left
                        {
                            Flip();
                        }
                        else if (target.transform.position.x > transform.position.x && isFacing)
                        {
                            Flip();
                        }
                    }
                }
            }
            else
            {
                target = null;
                monsterBase = null;
                _soldierBase = null;
            }
        }
        else
        {
            // Out Attack range
            if (MathUtils.GetDistanceX(transform.position, target.transform.position) > atkRange)
            {
                target = null;
                monsterBase = null;
                _soldierBase = null;
            }
            // The timer only advances while a target is held; with atkSpeed 1.6 an attack
            // animation starts roughly every 1.6 seconds.
            timeUpdate += Time.deltaTime;
            if (timeUpdate > atkSpeed)
            {
                timeUpdate = 0;
                animator.SetTrigger(ANIMATOR_ATK1_TRIGGER);
            }
        }
    }
    private void Flip()
    {
        isFacing = !isFacing;
        Vector3 scale = rootMotion.localScale;
        // Negating localScale.x mirrors rootMotion and all its children without rotating them.
        scale.x *= -1;
        rootMotion.localScale = scale;
    }
    void OnAttackTrigger()
    {
        // The target may have died or gone out of range between the animation start and this
        // event, so it is checked again before any damage.
        if (target && (GameStatic.isPVPMode ? _soldierBase != null : monsterBase != null))
        {
            SoundManager.Play("90006AttackSFXChild");
            // The bullet is spawned at the target only as an effect; the damage comes from the
            // ApplyDamage call below.
            PoolManager.instance.ReuseObject(bullet, target.transform.position, Quaternion.identity);
            if (GameStatic.isPVPMode)
            {
                _soldierBase.iHealth.ApplyDamage(atk);
            }
            else
            {
                monsterBase.iHealth.ApplyDamage(atk);

            }
        }
    }
    /// <summary>
    /// Subscribed to the target's OnKilled when it is acquired in Update.
    /// </summary>
    private void OnTargetDeath()
    {
        target = null;
        monsterBase = null;
        _soldierBase = null;
    }
    void OnDeadTrigger()
    {
        Destroy();
    }

    public void Destroy()
    {
        gameObject.SetActive(false);
    }
}
