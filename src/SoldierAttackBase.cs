/*
 * Base component for soldier attacks. Awake caches the SoldierController on the same GameObject,
 * and every attack and skill hook is an empty virtual method that subclasses override as needed.
 */
using UnityEngine;

public class SoldierAttackBase : MonoBehaviour, IAttack
{
    [HideInInspector]
    public SoldierController soldier;


    private void Awake()
    {
        // Subclass Start overrides read soldier. Unity runs Awake before Start, so soldier is
        // already set there.
        soldier = GetComponent<SoldierController>();
    }

    public virtual void Start()
    {
    }
    public virtual void Attack1()
    {
    }

    public virtual void Attack2()
    {
    }

    public virtual void Attack3()
    {
    }

    public virtual void Skill1()
    {

    }

    public virtual void Skill2()
    {

    }

    public virtual void Skill3()
    {

    }

    public virtual void Skill4()
    {

    }
}
