/*
 * Pooled projectile moved by DOTween that can only hit once it arrives. The collider is off on
 * reuse and switched on at the end of either launch. After that, any targetTag IHealth entering
 * the collider takes atkDamage.
 */
using DG.Tweening;
using UnityEngine;

public class BulletLauncher : MonoBehaviour, IReusable
{
    public Animator animator;
    public Rigidbody2D rigid;
    public BoxCollider2D boxCollider;
    [HideInInspector] public float atkDamage;
    [SerializeField] public string targetTag;

    Vector3[] path = new Vector3[3];

    public void OnObjectReuse()
    {
        rigid.gravityScale = 0;
        boxCollider.enabled = false;
    }

    public void CurveLaunch(Vector3 from, Vector3 to)
    {
        Vector3 midPoint = (from + to) / 2f;

        // Arc height grows with horizontal distance: from (0,0) to (8,2), the middle point (4,1)
        // is lifted by 8/4 to (4,3).
        float height = Mathf.Abs(to.x - from.x);
        midPoint = new Vector3(midPoint.x, midPoint.y + height / 4, 0);
        path[0] = from;
        path[1] = midPoint;
        path[2] = to;
        transform.position = path[0];
        // The tween is speed-based, so 5 is units per second along the Catmull-Rom curve through
        // the three points, with the bullet turned to face along the path.
        transform.DOPath(path, 5f, PathType.CatmullRom, PathMode.TopDown2D, 5).SetLookAt(0.01f).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
        {
            boxCollider.enabled = true;
            if (animator)
            {
                animator.SetTrigger("play");
            }
            else
            {
                // With no animator, the bullet just deactivates 0.3 s later.
                Invoke("Destroy", .3f);
            }
        });
    }

    public void LinearLaunch(Vector3 to)
    {
        transform.DOMove(to, 5).SetEase(Ease.Linear).SetSpeedBased().OnComplete(() =>
        {
            boxCollider.enabled = true;
            if (animator)
            {
                animator.SetTrigger("play");
            }
            else
            {
                Invoke("Destroy", .3f);
            }
        });
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.CompareTag(targetTag))
        {
            IHealth health = coll.gameObject.GetComponent<IHealth>();
            if (health == null)
                return;
            health.ApplyDamage(atkDamage);
            // The collider stays enabled, so every further matching target that enters it before
            // deactivation is also damaged.
            boxCollider.enabled = true;
            if (animator)
            {
                animator.SetTrigger("play");
            }
            else
            {
                Invoke("Destroy", .3f);
            }
        }
    }

    public void Destroy()
    {
        gameObject.SetActive(false);
    }
}
