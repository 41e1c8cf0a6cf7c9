/*
 * Moves an arrow along a curved path to a target, turning it each step to face where it is
 * heading, and on landing damages any tagged object with an IHealth under its tip. Which objects
 * count depends on the mode: in PvP only objects tagged targetTag, otherwise objects tagged
 * Monster or CampB. A hit deactivates the arrow at once, while a miss deactivates it only after a
 * 3-second FadeColor call.
 */
using DG.Tweening;
using UnityEngine;

public class Arrow__90002 : BulletBase, IReusable
{
    public string targetTag;
    public LayerMask _layerMask;

    public void OnObjectReuse()
    {

    }

    public override void CurveLaunchObject(Vector2 from, GameObject to, float speed)
    {
        base.CurveLaunchObject(from, to, speed);
        // The per-step callback takes the angle from the current position to the new value before
        // moving, so the angle is measured between two different points; assigning the position
        // first would pass the same point twice.
        StartCoroutine(ProjectileUtils.CurveObject(from, to, 
        (Vector2 value) => 
        {
            transform.rotation = Quaternion.AngleAxis(AngleRotate(transform.position, value), Vector3.forward);
            transform.position = value; 
        }, 
        () =>
        {
            CheckCollision();
        }, 
        speed, 
        9.81f));
    }

    private void CheckCollision()
    {
        // Probes a 0.01-radius circle at the landing point, filtered by _layerMask. Every matching
        // collider is damaged, so two overlapping targets both take the full damage.
        Collider2D[] overlap2D = Physics2D.OverlapCircleAll(transform.position, 0.01f, _layerMask);
        bool hasTarget = false;
        for (int i = 0; i < overlap2D.Length; i++)
        {
            if (GameStatic.isPVPMode)
            {
                if (overlap2D[i].gameObject.CompareTag(targetTag))
                {
                    IHealth health = overlap2D[i].gameObject.GetComponent<IHealth>();
                    if (health != null)
                    {
                        health.ApplyDamage(damage);
                        hasTarget = true;
                    }
                }
            }
            else
            {
                if (overlap2D[i].gameObject.CompareTag("Monster"))
                {
                    IHealth health = overlap2D[i].gameObject.GetComponent<IHealth>();
                    if (health != null)
                    {
                        health.ApplyDamage(damage);
                        hasTarget = true;
                    } 
                }
                if (overlap2D[i].CompareTag("CampB"))
                {
                    IHealth health = overlap2D[i].gameObject.GetComponent<IHealth>();
                    if (health != null)
                    {
                        health.ApplyDamage(damage);
                        hasTarget = true;
                    }
                }
            }
        }
        if (hasTarget)
        {
            Destroy();
        }
        else
        {
            FadeColor(() =>
            {
                Destroy();
            }, 3f);
        }
    }

    /// <summary>
    /// Deactivates the GameObject instead of destroying it, so the object stays available for
    /// reuse.
    /// </summary>
    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
    }
}
