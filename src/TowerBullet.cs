/*
 * Tower projectile that can hit while in flight, since reuse turns its collider on. The first
 * Monster-tagged IHealth it enters takes area damage through ApplyDamageToNeighbourOject and ends
 * the bullet. If it reaches its target point instead, the collider goes off and it either fades
 * for three seconds or passes the landing point to OnFinish before ending.
 */
using UnityEngine;
using System;

public class TowerBullet : BulletBase, IReusable
{
    [SerializeField] BoxCollider2D boxCollider;

    Vector2 from;
    Vector2 to;

    Coroutine ctLaunch;
    /// <summary>
    /// Set only from a non-null OnFinish and not cleared here; while it is set, each hit also
    /// spawns an explosion at the target.
    /// </summary>
    Action<Vector3> callback;

    public void OnObjectReuse()
    {
        boxCollider.enabled = true;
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

    public override void CurveLaunch(Vector2 from, Vector2 to, float speed, float gravity = 1, Action<Vector3> OnFinish = null)
    {
        base.CurveLaunch(from, to, speed, gravity, OnFinish);
        this.from = from;
        this.to = to;
        if (OnFinish != null)
        {
            callback = OnFinish;
        }

        ctLaunch = StartCoroutine(ProjectileUtils.Curve(this.from, this.to, value =>
        {
            transform.rotation = Quaternion.AngleAxis(AngleRotate(transform.position, value), Vector3.forward);
            transform.position = value;
        }, () =>
        {
            // Turning the collider off at arrival stops a landed bullet from hitting anything
            // during its fade.
            boxCollider.enabled = false;
            if (OnFinish == null)
            {
                FadeColor(() =>
                {
                    Destroy();
                }, 3f);
            }
            else
            {
                OnFinish(transform.position);
                // With a callback there is no fade: the bullet ends right after OnFinish gets the
                // landing point.
                Destroy();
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
            boxCollider.enabled = false;
            Destroy();
        }, speed));
    }

    private void OnTriggerEnter2D(Collider2D collision)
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
                // Destroy ends the flight at the first monster struck, stopping the coroutine and
                // disabling the collider.
                Destroy();
            }
        }
    }
}
