/*
 * Runs an egg monster with armor-reduced health that dies in one of two ways: damage brings its hp
 * to zero, or EventSkillComplete is called a third time. OnObjectReuse scales hp and armor to the
 * current stage and resets the counter and flags. Dead turns off the collider, sets the dead
 * trigger, removes the egg from listCampB and raises OnKilled. EventDeadTrigger then spawns up to
 * ten spiders, but only when the egg hatched rather than being killed, and EventDeadComplete calls
 * Destroy.
 */
using UnityEngine;

public class SpiderEgg : MonsterBase, IHealth
{
    public Animator animator;
    public BoxCollider2D boxCollider;
    public PolyNavAgent navAgent;
    public HealthBar healthBar;
    public MonsterItemBase data;
    public GameObject spiderPrefab;

    public float currentHp;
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

    private const string DEAD_TRIGGER = "dead";
    public override event System.Action OnKilled;
    /// <summary>
    /// isKill marks death by damage, which stops spiders from spawning. isDead stops further damage
    /// and skill events.
    /// </summary>
    private bool isKill;
    private bool isDead;
    /// <summary>
    /// Counts EventSkillComplete calls since the last reuse.
    /// </summary>
    private int countEvent;

    public override void OnObjectReuse()
    {
        base.OnObjectReuse();
        // Stats come from the base values in data and the current stage number. currentHp is then
        // refilled to the new maximum.
        hp = Formula.CalcHpMonster(data.baseHp, (int)GameStatic.curStageNum);
        armor = Formula.CalcArmorMonster(data.baseArmor, (int)GameStatic.curStageNum);
        killReward = data.killReward;

        currentHp = hp;

        countEvent = 0;
        boxCollider.enabled = true;
        isDead = false;
        isKill = false;
    }

    private void Awake()
    {
        // Caches this object's own interfaces in fields declared outside this class.
        iReusable = GetComponent<IReusable>();
        iHealth = GetComponent<IHealth>();
        iDeath = GetComponent<IDeath>();
        iEffect = GetComponent<IEffect>();
    }

    private void Dead()
    {
        isDead = true;
        boxCollider.enabled = false;
        animator.SetTrigger(DEAD_TRIGGER);

        // Runs on both death paths, killed and hatched.
        gameManager.listCampB.Remove(gameObject);

        if (OnKilled != null)
        {
            OnKilled();
        }
    }

    public void EventSkillComplete()
    {
        if (isDead) return;
        countEvent++;
        // On the third call the egg hatches: isKill stays false, so EventDeadTrigger will spawn
        // spiders.
        if (countEvent >= 3)
        {
            animator.SetTrigger(DEAD_TRIGGER);
            Dead();
        }
    }

    public void EventDeadTrigger()
    {
        if (isKill) return;
        // Loops until 10 spiders spawn; i only advances on a valid nav point, and after 100 tries
        // fewer spawn if the map rejects the rest.
        for (int i = 0, tries = 0; i < 10 && tries < 100; tries++)
        {
            // Random.insideUnitCircle gives an offset of at most one unit, with z left unchanged.
            Vector3 pos = transform.position + (Vector3)Random.insideUnitCircle;
            if (navAgent.map.PointIsValid(pos))
            {
                GameManager.Instance.PoolSpawnMonster(spiderPrefab, pos, Quaternion.identity);
                i++;
            }
        }
    }

    public void EventDeadComplete()
    {
        Destroy();
    }

    public void ApplyDamage(float damage)
    {
        if (isDead) return;

        // Armor lowers damage taken: with armor 25, 10 damage becomes 8.
        float calcDamage = damage * (100f / (100 + armor));
        currentHp -= calcDamage;

        if (currentHp > 0)
        {
            // The bar uses hp as the maximum, so it shows the remaining fraction.
            healthBar.SetHealthBar(currentHp, hp);
        }
        else
        {
            // Set before Dead so that a killed egg spawns no spiders.
            isKill = true;
            Dead();
        }
    }

    public void ApplyDamageToNeighbourOject(float damage, float radius)
    {
    }

    public void AdditionHealth(int hp)
    {
    }

    public void ApplyDamage(int id, float damage)
    {
        // id is ignored, and the damage is still reduced by armor.
        ApplyDamage(damage);
    }

    /// <summary>
    /// Like the other area-damage overload and AdditionHealth, this has no effect on the egg.
    /// </summary>
    public void ApplyDamageToNeighbourOject(int id, float damage, float radius)
    {
    }
}
