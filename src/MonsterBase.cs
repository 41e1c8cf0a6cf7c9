using DG.Tweening;
using UnityEngine;

/// <summary>
/// Shared state of the enemy side (monsters, bosses, the enemy camp and towers), the twin of
/// SoldierBase; the effect hooks below are empty and do nothing unless a subclass overrides them.
/// </summary>
public class MonsterBase : MonoBehaviour, IReusable, IDeath, IEffect
{
    /// <summary>
    /// Protected setter: only this class and its subclasses set the center point.
    /// </summary>
    public virtual Vector2 centerPoint { get; protected set; }

    public Transform selfTransform;
    /// <summary>
    /// This class never assigns these references; they stay null until set elsewhere, but iEffect
    /// is this object's own hooks until then, which do nothing on a camp or tower.
    /// </summary>
    public IReusable iReusable { get; set; }
    public IDeath iDeath { get; set; }
    public IHealth iHealth { get; set; }
    public IAttack iAttack { get; set; }
    public IEffect iEffect { get { return _iEffect ?? this; } set { _iEffect = value; } }
    private IEffect _iEffect;

    public GameManager gameManager { get; set; }
    public float useableHeight { get; set; }
    public float useableWidth { get; set; }

    /// <summary>
    /// Status flags start false and are never set in this class.
    /// </summary>
    public bool isRope { get; set; }
    public bool isSlow { get; set; }
    public bool isHypnotize { get; set; }
    public bool isReflect { get; set; }
    public bool isLifeSteal { get; set; }
    public bool isRecoverHp { get; set; }
    public bool isImmortal { get; set; }

    public virtual event System.Action OnKilled;

    public bool isTower { get; set; }
    public bool isBoss { get; set; }

    public virtual void Hypnotize()
    {
    }
    public virtual void OnObjectReuse()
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

    public virtual void Poison()
    {
    }
    public virtual void Poison(float health)
    {
    }
    public virtual void SpeedUp()
    {

    }
    public virtual void BuffDragon(float time)
    {

    }

    public virtual void Freeze()
    {

    }

    public virtual void Wrath()
    {
    }

    public virtual void Thunder()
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

    /// <summary>
    /// Deactivating first turns the colliders off, so moving to the park position raises no
    /// contacts. The scale reset means a reused instance starts at scale one.
    /// </summary>
    public void Destroy()
    {
        gameObject.SetActive(false);
        gameObject.transform.position = RESET_POSITION;
        gameObject.transform.localScale = RESET_SCALE;
    }

    /// <summary>
    /// Park values used by Destroy, kept per instance.
    /// </summary>
    private Vector3 RESET_POSITION = new Vector3(-100f, -100f, -100f);
    private Vector3 RESET_SCALE = Vector3.one;
}
