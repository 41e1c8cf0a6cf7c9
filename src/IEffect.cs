/*
 * Declares the effects and damage responses a unit can receive. PlayerController caches its
 * implementation as iEffect through GetComponent<IEffect>() and overrides most of these methods.
 * In the hero's version, a timed effect is ignored while another of its kind is still running.
 */
using UnityEngine;

/// <summary>
/// The buffs, debuffs and crowd control that skills, items and supports put on a unit.
/// </summary>
public interface IEffect
{
    bool isRope { get; set; }

    void ArmorBreaking(float time);
    void BuffDragon(float time);
    void Freeze();
    void Hypnotize();
    void Immortal(float time);
    void IncreaseDamage(float percent, float time);
    void IncreaseDef(float percent, float time);
    void LifeSteal();
    void Lock(float time);
    void Mist(int armor, float time);
    /// <summary>
    /// Poison, PushAndSlow and RecoverHp each have a second form that takes no amounts from the
    /// caller.
    /// </summary>
    void Poison(float health);
    void Poison();
    void PushAndSlow(bool isDir);
    void PushAndSlow();
    void PushAndStun(float time, bool isDir);
    void RecoverHp(float time, float rate, int hp);
    void RecoverHp();
    void ReflectDamage(GameObject attacker, float damage);
    void Rope(float _time, float damagePer, GameObject effect);
    void Silent(float time);
    void Slow();
    void SpeedUp();
    void Stun(float time);
    void Thunder();
    void Wrath();
}
