/*
 * Serves as a Unity component base that meets the IDeath and IEffect contracts with empty virtual
 * effect methods, so any call does nothing unless a derived class overrides it. It also holds
 * public slots for the death, health, attack and effect interfaces, a game manager reference and
 * state flags, none of which this class assigns or reads.
 */
using System;
using UnityEngine;

public class PlayerBase : MonoBehaviour,IDeath, IEffect
{
    /// <summary>
    /// Stays public, so Unity still serializes it, but the Inspector hides it; the shown code never
    /// assigns it.
    /// </summary>
    [HideInInspector]
    public Transform selfTransform;
    public EnumID.PlayerID selfID;

    public IDeath iDeath
    {
        get;
        set;
    }
    public IHealth iHealth
    {
        get;
        set;
    }

    public IAttack iAttack
    {
        get;
        set;
    }

    public IEffect iEffect
    {
        get;
        set;
    }

    public GameManager gameManager
    {
        get;
        set;
    }

    /// <summary>
    /// Declared virtual so a derived class can replace its add and remove behavior; nothing here
    /// raises it.
    /// </summary>
    public virtual event Action OnKilled;

    /// <summary>
    /// These three flags are virtual and can be overridden with custom accessors, unlike isReflect
    /// and isRecoverHp.
    /// </summary>
    public virtual bool isRope
    {
        get;
        set;
    }

    public virtual bool isSlow
    {
        get;
        set;
    }

    public virtual bool isHypnotize
    {
        get;
        set;
    }

    public bool isReflect
    {
        get;
        set;
    }

    public bool isRecoverHp
    {
        get;
        set;
    }

    public virtual void Freeze()
    {

    }

    public virtual void Hypnotize()
    {

    }

    public virtual void Poison()
    {

    }

    public virtual void Poison(float health)
    {

    }

    public virtual void PushAndSlow()
    {

    }

    public virtual void Rope(float _time, float damagePer, GameObject effect)
    {

    }

    public virtual void Slow()
    {

    }

    public virtual void SpeedUp()
    {

    }

    public virtual void BuffDragon(float time)
    {

    }

    public virtual void Thunder()
    {

    }

    public virtual void Wrath()
    {

    }

    public virtual void ReflectDamage(GameObject attacker, float damage)
    {

    }
    public virtual void RecoverHp()
    {

    }
    public virtual void ArmorBreaking(float time)
    {
        
    }
    public virtual void Stun(float time)
    {
        
    }
    public virtual void IncreaseDamage(float percent, float time)
    {
        
    }
    public virtual void IncreaseDef(float percent, float time)
    {
        
    }
    public virtual void LifeSteal()
    {
        
    }
    public virtual void Silent(float time)
    {
        
    }
    public virtual void Lock(float time)
    {
        
    }
    /// <summary>
    /// Overloads the parameterless RecoverHp; both are empty here.
    /// </summary>
    public virtual void RecoverHp(float time, float rate, int hp)
    {
        
    }
    public virtual void PushAndStun(float time, bool isDir)
    {
        
    }
    public virtual void PushAndSlow(bool isDir)
    {
        
    }
    public virtual void Mist(int armor, float time)
    {
        
    }
    public virtual void Immortal(float time)
    {
        
    }
}
