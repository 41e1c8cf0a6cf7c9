/*
 * Soldier projectile with curve and straight launches, whose collider stays off from reuse until
 * arrival. After a curve arrival it either fades for three seconds or hands the landing point to
 * OnFinish, then deactivates 0.3 s later. A straight arrival just deactivates 0.3 s later. Hits
 * spread area damage to monsters, or to soldiers when an enemy soldier fires in PVP, and deal
 * single damage to CampB.
 */
using UnityEngine;
using DG.Tweening;

public class SoldierBullet : BulletBase, IReusable
{
    [SerializeField] BoxCollider2D boxCollider;
    public SoldierController _soldier;

    Vector2 from;
    Vector2 to;

    Coroutine ctLaunch;

    /// <summary>
    /// Set only from a non-null OnFinish and never cleared here, so once set it keeps triggering
    /// hit explosions for later launches of this instance.
    /// </summary>
    System.Action<Vector3> callback;

    public void OnObjectReuse()
    {
        boxCollider.enabled = false;
    }

    public void Destroy()
    {
        if (ctLaunch != null)
        {
            StopCoroutine(ctLaunch);
            ctLaunch = null;
        }
        boxCollider.enabled = false;
        gameObject.SetActive(false);
    }

    public override void CurveLaunch(Vector2 from, Vector2 to, float speed, float gravity = 1, System.Action<Vector3> OnFinish = null)
    {
        base.CurveLaunch(from, to, speed, gravity, OnFinish);
        this.from = from;
        this.to = to;
        if (OnFinish != null)
        {
            callback = OnFinish;
        }

        // The coroutine handle is kept so Destroy can stop a curve mid-flight.
        ctLaunch = StartCoroutine(ProjectileUtils.Curve(this.from, this.to, value =>
        {
            transform.rotation = Quaternion.AngleAxis(AngleRotate(transform.position, value), Vector3.forward);
            transform.position = value;
        }, () =>
        {
            boxCollider.enabled = true;
            if (OnFinish == null)
            {
                FadeColor(()=>
                {
                    Invoke("Destroy", 0.3f);
                }, 3f);
            }
            else
            {
                // With a callback there is no fade: the landing point goes to OnFinish and the
                // bullet ends 0.3 s later.
                OnFinish(transform.position);
                Invoke("Destroy", 0.3f);
            }
        }, speed, gravity));
    }

    public override void LinearLaunch(Vector3 from, Vector3 to, float speed)
    {
        base.LinearLaunch(from, to, speed);
        this.from = from;
        this.to = to;

        StartCoroutine(MotionUtils.Linear(from, to, value =>
        {
            transform.rotation = Quaternion.AngleAxis(AngleRotate(transform.position, value), Vector3.forward);
            transform.position = value;
        }, () =>
        {
            boxCollider.enabled = true;
            Invoke("Destroy", 0.3f);
        }, speed));
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // _soldier is read here only in PVP mode; outside it, or for a non-enemy soldier, the
        // Monster and CampB branch is used.
        if (GameStatic.isPVPMode && _soldier.isEnemy)
        {
            if (collision.CompareTag("Soldier"))
            {
                IHealth health = collision.gameObject.GetComponent<IHealth>();
                if (health != null)
                {
                    if (callback != null)
                    {
                        GameManager.Instance.addExplosive(collision.gameObject.transform.position);
                    }
                    // Area damage goes through the struck target's ApplyDamageToNeighbourOject
                    // with this bullet's id, so the kill can be credited by id.
                    health.ApplyDamageToNeighbourOject(id, damage, radiusAoe);
                }
            }
        }
        else
        {
            if (collision.CompareTag("Monster"))
            {
                IHealth health = collision.gameObject.GetComponent<IHealth>();
                if (health != null)
                {
                    if (callback != null)
                    {
                        GameManager.Instance.addExplosive(collision.gameObject.transform.position);
                    }
                    health.ApplyDamageToNeighbourOject(id, damage, radiusAoe);
                }
            }
            if (collision.CompareTag("CampB"))
            {
                // CampB health is read from the struck object itself and takes plain damage
                // without an id.
                IHealth health = collision.gameObject.GetComponent<IHealth>();
                if (health != null)
                {
                    if (callback != null)
                    {
                        GameManager.Instance.addExplosive(collision.gameObject.transform.position);
                    }
                    health.ApplyDamage(damage);
                }
            }
        }
    }
}
