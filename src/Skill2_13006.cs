/*
 * Sends a projectile from its position to toPosition, then stuns and damages non-tower soldiers
 * near the landing point and spawns a fire monster there. Set toPosition before OnObjectReuse
 * runs, because that method turns the object to face the target. DoMove hands MotionUtils.Linear
 * two callbacks and 2.5f: the first copies each interpolated position onto the transform, and the
 * second does the hit, spawn, rotation reset and play animation.
 */
using UnityEngine;

public class Skill2_13006 : MonoBehaviour, IReusable
{
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private GameObject prefabFireMonster;

    public LayerMask targetLayerMask;

    [HideInInspector]
    public Vector3 toPosition;
    public float damage;
    public float timeStun;

    public void Destroy()
    {
        // Only deactivates the object, so it is kept for reuse.
        this.gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {
        this.transform.rotation = Quaternion.Euler(0, 0, MathUtils.AngleRotate(transform.position, toPosition));
    }

    public void DoMove()
    {
        StartCoroutine(MotionUtils.Linear(transform.position, toPosition, v3Value =>
        {
            transform.position = v3Value;
        }, () =>
        {
            // The hit box is 1.5 by 0.8 units, unrotated, centred where the projectile ends and
            // filtered by targetLayerMask.
            Collider2D[] colliders = Physics2D.OverlapBoxAll(transform.position, new Vector2(1.5f, 0.8f), 0, targetLayerMask);
            foreach (var col in colliders)
            {
                if (col.gameObject.CompareTag("Soldier"))
                {
                    SoldierBase soldier = col.gameObject.GetComponent<SoldierBase>();
                    IHealth iHealth = col.gameObject.GetComponent<IHealth>();
                    IEffect iEffect = col.gameObject.GetComponent<IEffect>();

                    // All three components must be present, and towers are skipped; each soldier
                    // is stunned before it takes damage.
                    if (iHealth != null && iEffect != null && soldier != null && !soldier.isTower)
                    {
                        iEffect.Stun(this.timeStun);
                        iHealth.ApplyDamage(damage);
                    }
                }
            }

            GameManager.Instance.PoolSpawnMonster(prefabFireMonster, toPosition, Quaternion.identity);
            // Clears the facing set in OnObjectReuse before the play animation starts.
            transform.rotation = Quaternion.Euler(0, 0, 0);
            animator.SetTrigger("play");
        }, 2.5f));
    }
}
