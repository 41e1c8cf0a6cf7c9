/*
 * Lobbed tower shell that follows a curve with a shadow tracking half a unit below it. On landing
 * it collects targets in a 0.5 radius, ends itself with a pooled boom effect, and damages each
 * Soldier-tagged IHealth it found. A straight launch only moves and ends with the boom, dealing no
 * damage.
 */
using System;
using UnityEngine;

public class TowerB2Bullet : BulletBase, IReusable
{
    [SerializeField] BoxCollider2D boxCollider;
    [SerializeField] Transform shadow;
    [SerializeField] GameObject effectBoom;
    [SerializeField] LayerMask targetLayerMask;

    Coroutine ctLaunch;

    System.Action<Vector3> callback;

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
        // The boom effect is spawned at the current position on every Destroy.
        PoolManager.instance.ReuseObject(effectBoom, transform.position, Quaternion.identity);
        boxCollider.enabled = false;
        gameObject.SetActive(false);
    }

    public override void CurveLaunch(Vector2 from, Vector2 to, float speed, float gravity = 1, Action<Vector3> OnFinish = null)
    {
        base.CurveLaunch(from, to, speed, gravity, OnFinish);
        if (OnFinish != null)
        {
            callback = OnFinish;
        }
        ctLaunch = StartCoroutine(ProjectileUtils.Curve(from, to, value =>
        {
            transform.rotation = Quaternion.AngleAxis(AngleRotate(transform.position, value), Vector3.forward);
            transform.position = value;
            // The shadow sits 0.5 under the shell at z 0, e.g. a shell at (2,4) gives a shadow at
            // (2,3.5,0).
            shadow.position = new Vector3(transform.position.x, transform.position.y - 0.5f, 0);
        }, () =>
        {
            boxCollider.enabled = false;
            // Targets are gathered before Destroy deactivates the object, and the damage loop
            // still runs because it is part of the same callback.
            Collider2D[] enemies = Physics2D.OverlapCircleAll(transform.position, 0.5f, targetLayerMask);
            if (OnFinish == null)
            {
                Destroy();
            }
            else
            {
                OnFinish(transform.position);
                Destroy();
            }
            // Each collider found is handled separately, so an object with two Soldier colliders
            // in range takes damage twice.
            foreach (Collider2D coll in enemies)
            {
                if (coll.CompareTag("Soldier"))
                {
                    IHealth health = coll.gameObject.GetComponent<IHealth>();
                    if (health != null)
                    {
                        health.ApplyDamage(damage);
                    }
                }
            }
        }, speed, gravity));
    }

    public override void LinearLaunch(Vector3 from, Vector3 to, float speed)
    {
        base.LinearLaunch(from, to, speed);
        StartCoroutine(MotionUtils.Linear(from, to, value =>
        {
            transform.position = value;
        }, () =>
        {
            boxCollider.enabled = false;
            Destroy();
        }, speed));
    }
}
