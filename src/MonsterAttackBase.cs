/*
 * Provides monster attack components with a shared MonsterController reference and empty
 * overridable Start, attack and skill hooks for subclasses to fill in.
 */
using UnityEngine;

public class MonsterAttackBase : MonoBehaviour, IAttack
{
    [HideInInspector]
    public MonsterController monster;

    void Awake()
    {
        // Stays null when no MonsterController is on the same GameObject.
        monster = GetComponent<MonsterController>();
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
