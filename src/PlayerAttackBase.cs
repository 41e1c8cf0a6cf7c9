/*
 * Base for per-character attack scripts: Awake caches the sibling PlayerController in player, and
 * each attack and skill method is an empty virtual hook that subclasses override.
 */
using UnityEngine;

public class PlayerAttackBase : MonoBehaviour, IAttack
{
    [HideInInspector]
    public PlayerController player;

    private void Awake()
    {
        player = GetComponent<PlayerController>();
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
