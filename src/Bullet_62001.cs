/*
 * Pooled projectile that flies an arc to a point and damages the first Monster-tagged object it
 * touches. Each CurveLaunch overload runs a ProjectileUtils.Curve coroutine that moves and turns
 * the bullet at each step. On landing, the collider is switched off, FadeColor runs, and the
 * bullet deactivates. A trigger hit ends the flight early by deactivating the object, which also
 * stops the coroutine. OnObjectReuse turns the collider back on, because both endings switch it
 * off.
 */
using DG.Tweening;
using UnityEngine;

public class Bullet_62001 : BulletBase, IReusable
{
    [SerializeField] private BoxCollider2D boxCollider;

    /// <summary>
    /// Deactivates the object rather than freeing it, so the pool can hand it out again.
    /// </summary>
    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {
        // Re-enables the collider that landing or a hit turned off. Without this, a reused bullet
        // could not trigger hits.
        boxCollider.enabled = true;
    }

    /// <summary>
    /// kiểu bắn của đạn khi thấy cầm vũ khí dài hơn đơn vị có thể gây dame
    /// </summary>
    /// <param name="from">điểm vị trí xuất phát</param>
    /// <param name="to">điểm vị trí kết thúc</param>
    /// <param name="speed">tốc độ bay</param>
    public override void CurveLaunch(Vector2 from, Vector2 to, float speed)
    {
        // This overload always uses gravity 9.81. The other overload takes gravity from the
        // caller, with a default of 1.
        base.CurveLaunch(from, to, speed);
        StartCoroutine(ProjectileUtils.Curve(from, to, (value) =>
        {
            // The rotation is set before moving, so the angle runs from the old position to the
            // next point. Swapping the two lines would give a zero-length direction.
            transform.rotation = Quaternion.AngleAxis(AngleRotate(transform.position, value), Vector3.forward);
            transform.position = value;
        }, () =>
        {
            // Disabling the collider first stops the landed bullet from hitting anything while
            // FadeColor, called with 3, runs before deactivation.
            boxCollider.enabled = false;
            FadeColor(() => { Destroy(); }, 3);
        }, speed, 9.81f));
    }

    public override void CurveLaunch(Vector2 from, Vector2 to, float speed, float gravity = 1, System.Action<Vector3> onFinish = null)
    {
        base.CurveLaunch(from, to, speed, gravity, onFinish);
        // Same flight as the other overload, but with the caller's gravity. base.CurveLaunch
        // receives onFinish, while this coroutine's end callback only disables the collider,
        // fades, and deactivates.
        StartCoroutine(ProjectileUtils.Curve(from, to, (value) =>
        {
            transform.rotation = Quaternion.AngleAxis(AngleRotate(transform.position, value), Vector3.forward);
            transform.position = value;
        }, () =>
        {
            boxCollider.enabled = false;
            FadeColor(() => { Destroy(); }, 3);

        }, speed, gravity));
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Any object that is not tagged Monster is ignored, and so is a Monster without an IHealth
        // component; the bullet keeps flying.
        if (collision.gameObject.CompareTag("Monster"))
        {
            IHealth iHealth = collision.gameObject.GetComponent<IHealth>();
            if (iHealth != null)
            {
                // Damage goes through ApplyDamageToNeighbourOject with 0.1, using the value set by
                // the attacker before launch.
                iHealth.ApplyDamageToNeighbourOject(damage, 0.1f);
                // The collider is turned off before deactivation so no second trigger counts this
                // bullet again. Deactivating also halts the flight coroutine.
                boxCollider.enabled = false;
                Destroy();
            }
        }
    }
}
