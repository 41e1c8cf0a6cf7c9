/*
 * Works the same way as Arrow__90002: it follows the curve while rotating toward each next point,
 * then damages tagged colliders that have an IHealth under its landing point. It uses targetTag in
 * PvP, or Monster and CampB otherwise. It hides at once after a hit, or after a 3-second fade when
 * nothing was hit. Unlike that class, it has no trigger handler.
 */
using DG.Tweening;
using UnityEngine;

public class Arrow__91002 : BulletBase, IReusable
{
    [SerializeField] private BoxCollider2D boxCollider;
    public string targetTag;
    public LayerMask _layerMask;

    public void OnObjectReuse()
    {

    }

    public override void CurveLaunchObject(Vector2 from, GameObject to, float speed)
    {
        base.CurveLaunchObject(from, to, speed);
        // Rotation is set from the old position toward the new value before the position is
        // assigned, and the completion callback runs the collision check.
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
        // hasTarget is true if at least one collider took damage; otherwise FadeColor runs with a
        // 3 argument and calls Destroy when done.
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
    /// Deactivates the GameObject rather than destroying it.
    /// </summary>
    public void Destroy()
    {
        gameObject.SetActive(false);
    }
}
