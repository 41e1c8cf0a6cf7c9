/*
 * Handles a pooled area hit that damages targets within 0.6 units when AttackTrigger runs. Targets
 * are picked by mode and side. In PVP the side follows _player.isEnemy. Outside PVP only
 * Monster-tagged targets are hit. A hit needs IEffect, but only some hits are also stunned for 3
 * seconds.
 */
using UnityEngine;

public class Skill1__90003 : MonoBehaviour, IReusable
{
    [SerializeField]
    public LayerMask targetLayerMask;
    [HideInInspector]
    public int id;
    [HideInInspector]
    public float damage;
    public PlayerController _player;
    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {
        
    }
    public void AttackTrigger()
    {
        // Circle of radius 0.6 centred on this object, limited to targetLayerMask.
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(transform.position, 0.6f, targetLayerMask);
        foreach (Collider2D c in hitColliders)
        {
            if (GameStatic.isPVPMode)
            {
                // An enemy player's skill hits Soldier-tagged units; a non-enemy player's skill
                // hits Monster-tagged units.
                if (_player.isEnemy)
                {
                    if (c.gameObject.CompareTag("Soldier") && c.gameObject.GetComponent<IEffect>() != null)
                    {
                        // Only targets with SoldierController are stunned, but every tag-matched
                        // target with IEffect takes damage.
                        if (c.gameObject.GetComponent<SoldierController>())
                        {
                            c.gameObject.GetComponent<IEffect>().Stun(3f);
                        }
                        c.gameObject.GetComponent<IHealth>().ApplyDamage(id, damage);
                    }
                }
                else
                {
                    if (c.gameObject.CompareTag("Monster") && c.gameObject.GetComponent<IEffect>() != null)
                    {
                        if (c.gameObject.GetComponent<SoldierController>())
                        {
                            c.gameObject.GetComponent<IEffect>().Stun(3f);
                        }
                        c.gameObject.GetComponent<IHealth>().ApplyDamage(id, damage);
                    }
                }
            }
            else
            {
                if (c.gameObject.CompareTag("Monster") && c.gameObject.GetComponent<IEffect>() != null)
                {
                    // Towers and targets without MonsterController take the damage below but are
                    // not stunned.
                    if (c.gameObject.GetComponent<MonsterController>() && !c.gameObject.GetComponent<MonsterController>().isTower)
                    {
                        c.gameObject.GetComponent<IEffect>().Stun(3f);
                    }
                    c.gameObject.GetComponent<IHealth>().ApplyDamage(id, damage);
                }
            }
        }
    }
}
