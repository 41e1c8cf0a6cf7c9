/*
 * Pooled hit box that plays a sound, then damages and stuns for 2 seconds every qualifying
 * collider in the target layers. The box size is set in the inspector.
 */
using UnityEngine;

public class Skill1__90007 : MonoBehaviour, IReusable
{
    [HideInInspector]
    public float damage;
    [SerializeField]
    public LayerMask targetLayerMask;

    [SerializeField]
    Vector2 size;

    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public void OnAttackTrigger()
    {
        // The sound plays on every trigger, even when nothing is hit.
        SoundManager.Play("90007Skill1SFX");
        // Axis aligned box centred on this object.
        Collider2D[] hitColliders = Physics2D.OverlapBoxAll(transform.position, size, 0f, targetLayerMask);

        foreach (Collider2D c in hitColliders)
        {
            if (c)
            {
                if(GameStatic.isPVPMode)
                {
                    // In PVP any unit with SoldierBase is hit; there is no tag or side check, and
                    // towers are not excluded here.
                    if (c.gameObject.GetComponent<SoldierBase>() != null)
                    {
                        // Damage is applied before the stun here, unlike the skills that stun
                        // first.
                        c.gameObject.GetComponent<IHealth>().ApplyDamage(damage);
                        c.gameObject.GetComponent<IEffect>().Stun(2f);
                    }
                }
                else
                {
                    if (c.gameObject.GetComponent<MonsterBase>() != null && !c.gameObject.GetComponent<MonsterBase>().isTower)
                    {
                        c.gameObject.GetComponent<IHealth>().ApplyDamage(damage);
                        c.gameObject.GetComponent<IEffect>().Stun(2f);
                    }
                }
            }
        }
    }

    public void OnObjectReuse()
    {
        // OnObjectReuse also activates the object itself.
        gameObject.SetActive(true);
    }
}
