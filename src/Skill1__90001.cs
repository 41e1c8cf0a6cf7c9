/*
 * Handles a pooled skill hit box that stuns and then damages Monster-tagged targets. OnEnable
 * refreshes the cached transform and the 3 by 1 box size. AttackTrigger then tests that box
 * against the target layers. Which targets count depends on GameStatic.isPVPMode. Destroy runs the
 * base cleanup before hiding the object.
 */
using UnityEngine;

public class Skill1__90001 : ReusableBase
{
    [SerializeField]
    private LayerMask targetLayerMask;
    public float damage;
    public float timeStun;
    public int id;
    private Transform selfTransform;

    private Vector2 size;

    /// <summary>
    /// Runs on each activation, so selfTransform and size are set before any AttackTrigger call on
    /// a reused instance.
    /// </summary>
    private void OnEnable()
    {
        OnObjectReuse();
    }

    public override void OnObjectReuse()
    {
        base.OnObjectReuse();
        
        selfTransform = transform;
        // Box is 3 units wide and 1 high, centred on the object and axis aligned because
        // AttackTrigger passes angle 0.
        size = new Vector2(3.0f, 1f);
    }

    public override void Destroy()
    {
        base.Destroy();

        gameObject.SetActive(false);
    }

    public void AttackTrigger()
    {
        Collider2D[] hitColliders = Physics2D.OverlapBoxAll(selfTransform.position, size, 0f, targetLayerMask);

        foreach (var c in hitColliders)
        {
            if (c.gameObject.CompareTag("Monster"))
            {
                // In PVP a target needs SoldierBase, IHealth and IEffect and must not be a tower.
                // Outside PVP MonsterBase is optional, but if present a tower is skipped.
                if (GameStatic.isPVPMode)
                {
                    SoldierBase soldierBase = c.gameObject.GetComponent<SoldierBase>();
                    IHealth health = c.gameObject.GetComponent<IHealth>();
                    IEffect effect = c.gameObject.GetComponent<IEffect>();
                    if (health != null && effect != null && soldierBase != null && !soldierBase.isTower)
                    {
                        effect.Stun(timeStun);
                        health.ApplyDamage(id, damage);
                    }
                }
                else
                {
                    MonsterBase monsterBase = c.gameObject.GetComponent<MonsterBase>();
                    IHealth health = c.gameObject.GetComponent<IHealth>();
                    IEffect effect = c.gameObject.GetComponent<IEffect>();
                    if (health != null && effect != null && (monsterBase == null || !monsterBase.isTower))
                    {
                        // Stun is applied before damage, so a hit that kills still receives the
                        // stun first.
                        effect.Stun(timeStun);
                        health.ApplyDamage(id, damage);
                    }
                }
            }
        }
    }
}
