/*
 * A summoned archer lives for a fixed time after each spawn and reads its look range, attack range
 * and attack speed from the HeroItemBase data. Update finds the first enemy in a circle, faces it,
 * and triggers "atk1" on a timer. The animation's OnAttackTrigger event launches a pooled arrow on
 * a curve from posAtk1, and that arrow carries the damage. OnObjectReuse must run on each spawn,
 * since it caches the transform, recomputes attack and schedules Dead after timeLive. The three
 * target references are cleared together on kill, on leaving range, or on death.
 */
using UnityEngine;

public class Controller__91002 : MonoBehaviour, IReusable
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
    private HeroItemBase data;
    [SerializeField]
    private GameObject bullet;
    [SerializeField]
    private Transform posAtk1;
    [SerializeField]
    private GameObject target;
    [SerializeField]
    private MonsterBase monsterBase;
    [SerializeField]
    private SoldierBase _soldierBase;
    public PlayerController _player;


    private bool isFacing;
    private bool isDead;
    private Collider2D overlapCircle;
    private Transform selfTransform;
    private float atk;
    /// <summary>
    /// Starting at 2 lets the first target be shot at once whenever data.atkSpeed is below 2.
    /// </summary>
    private float timeUpdate = 2;
    private float timeLive = 10f;

    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {
        isDead = false;
        target = null;
        monsterBase = null;
        _soldierBase = null;
        selfTransform = transform;
        // Kept as a float because it is handed to the bullet's damage field.
        atk = Formula.CalcAtkHero(data.baseAtk, data.baseAtkRatio, GameStatic.HeroPrefs[(int)GameStatic.heroSelected].Level);
        Invoke("Dead", timeLive);
    }

    void Start()
    {
        PoolManager.instance.CreatePool(bullet, 10, transform.parent);
    }

    void Update()
    {
        if (isDead)
        {
            return;
        }
        if (target == null)
        {
            // The first collider in range that carries what this mode hits: a SoldierBase in PvP,
            // otherwise a MonsterBase.
            overlapCircle = System.Array.Find(Physics2D.OverlapCircleAll(centerPivot.position, data.lookRange, targetLayerMask),
                c => GameStatic.isPVPMode ? c.GetComponent<SoldierBase>() != null : c.GetComponent<MonsterBase>() != null);
            // Array.Find returns null when no collider matched, which converts to false here.
            if (overlapCircle)
            {
                target = overlapCircle.gameObject;
                if (GameStatic.isPVPMode)
                {
                    _soldierBase = target.GetComponent<SoldierBase>();
                    _soldierBase.OnKilled += OnTargetDeath;
                }
                else
                {
                    monsterBase = target.GetComponent<MonsterBase>();
                    monsterBase.OnKilled += OnTargetDeath;
                }
                // Facing is set when a target is acquired and again at each attack (LookTarget
                // below), because the target can move past the archer in between.
                LookTarget(target.transform);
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
            if (MathUtils.GetDistanceX(transform.position, target.transform.position) > data.atkRange)
            {
                target = null;
                monsterBase = null;
                _soldierBase = null;
                // Returning here keeps a lost target's frame from advancing the attack timer.
                return;
            }
            timeUpdate += Time.deltaTime;
            if (timeUpdate > data.atkSpeed)
            {
                timeUpdate = 0;
                animator.SetTrigger("atk1");
                LookTarget(target.transform);
            }
        }
        selfTransform.position = selfTransform.position;
    }
    void LookTarget(Transform target)
    {
        // Example: archer at x=4, target at x=1, not facing → Flip to face left; target then moves
        // to x=6 while facing → Flip back.
        if (target.transform.position.x < transform.position.x && !isFacing) // left
        {
            Flip();
        }
        else if (target.transform.position.x > transform.position.x && isFacing)
        {
            Flip();
        }
    }
    private void Flip()
    {
        isFacing = !isFacing;
        Vector3 scale = rootMotion.localScale;
        scale.x *= -1;
        rootMotion.localScale = scale;
    }
    void Dead()
    {
        isDead = true;
        target = null;
        monsterBase = null;
        _soldierBase = null;
        animator.SetTrigger("dead");
    }
    void OnAttackTrigger()
    {
        if (target != null)
        {
            if (GameStatic.isPVPMode)
            {
                // The arrow gets its damage, tag and layer mask on the same frame it is launched
                // from posAtk1 with value 2f.
                var go = PoolManager.instance.ReuseObject(bullet, posAtk1.position, Quaternion.identity);
                var bull = go.GetComponent<BulletBase>();
                // In PvP the arrow's target tag depends on side: the enemy player's arrows seek
                // "Soldier" and the other side's seek "Monster".
                bull.GetComponent<Arrow__91002>().targetTag = _player.isEnemy ? "Soldier" : "Monster";
                bull.damage = atk;
                bull.CurveLaunchObject(posAtk1.position, target.gameObject, 2f);
                bull.GetComponent<Arrow__91002>()._layerMask = _player.layerMask;
            }
            else
            {
                // Outside PvP a monsterBase reference is also required, so a target with no
                // MonsterBase is never shot.
                if (target && monsterBase != null)
                {
                    var go = PoolManager.instance.ReuseObject(bullet, posAtk1.position, Quaternion.identity);
                    var bull = go.GetComponent<BulletBase>();
                    bull.damage = atk;
                    bull.CurveLaunchObject(posAtk1.position, target.gameObject, 2f);
                    bull.GetComponent<Arrow__91002>()._layerMask = _player.layerMask;
                }
            }
        }
    }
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
}
