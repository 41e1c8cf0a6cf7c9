/*
 * Pooled healing zone that, while enabled, keeps restoring hp to units within a 1.2 radius:
 * soldiers when isHypnotize is set, monsters otherwise. OnEnable starts the pulsing coroutine.
 * OnObjectReuse stores the reuse component and arms a 5 s deactivation timer. The coroutine's
 * completion also deactivates the zone through iReusable.
 */
using DG.Tweening;
using UnityEngine;

public class AreaRecoverHpEffect : MonoBehaviour, IReusable
{
    public LayerMask targetLayerMask;
    public LayerMask targetLayerSoldierMask;

    private IReusable iReusable;
    private float timeElapsed;

    public bool isHypnotize;
    public int hp;

    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {
        // The completion delegates in OnEnable call iReusable, so it must be assigned here before
        // the 5 s blink ends.
        iReusable = GetComponent<IReusable>();
        timeElapsed = 5f;
        // Deactivating the object also stops the running blink coroutine.
        Invoke("Destroy", timeElapsed);
    }

    private void OnEnable()
    {
        // isHypnotize is read once, on enable, so changing it later does not switch the healed
        // side until the next enable.
        if (isHypnotize)
        {
            StartCoroutine(CoroutineUtils.Blink(5f, 0.5f,
            delegate (bool bValue) {
                timeElapsed -= 0.5f;
                Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, 1.2f, targetLayerSoldierMask);
                foreach (Collider2D col in colliders)
                {
                    if (col.gameObject.CompareTag("Soldier"))
                    {
                        var target = col.gameObject.GetComponent<SoldierBase>();
                        // Towers are skipped and soldiers without an IHealth are left out; each
                        // step adds hp again to every soldier still in range.
                        if (target != null && !target.isTower && target.iHealth != null)
                        {
                            target.iHealth.AdditionHealth(hp);
                        }
                    }
                }
            },
            delegate {
                iReusable.Destroy();
            }
            )
            );
        }
        else
        {
            StartCoroutine(CoroutineUtils.Blink(5f, 0.5f,
            delegate (bool bValue) {
                timeElapsed -= 0.5f;
                Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, 1.2f, targetLayerMask);
                foreach (Collider2D col in colliders)
                {
                    if (col.gameObject.CompareTag("Monster"))
                    {
                        var target = col.gameObject.GetComponent<MonsterBase>();
                        if (target != null && !target.isTower)
                        {
                            target.iHealth.AdditionHealth(hp);
                        }
                    }
                }
            },
            delegate
            {
                iReusable.Destroy();
            }
                )
            );
        }
    }
}
