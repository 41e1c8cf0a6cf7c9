/*
 * Handles a pooled projectile that faces toPosition on reuse and travels there through
 * MotionUtils.Linear when DoMove runs. In its finishing callback it stuns and damages targets in a
 * box and spawns a soldier from prefab61016 at toPosition. It then clears its rotation and fires
 * the play animation.
 */
using UnityEngine;

public class Skill4__90005: MonoBehaviour, IReusable
{
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private GameObject prefab61016;
    public LayerMask targetLayerMask;

    /// <summary>
    /// Must be set before OnObjectReuse and DoMove, since both the facing angle and the end point
    /// read it.
    /// </summary>
    [HideInInspector]
    public Vector3 toPosition;

    public int id;
    public float damage, timeStun;
    public PlayerController player;

    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {
        transform.rotation = Quaternion.Euler(0f, 0f, MathUtils.AngleRotate(transform.position, toPosition));
    }
    public void  DoMove()
    {
        // The first callback writes each interpolated point into the position. The hit, spawn and
        // animation all live in the parameterless callback.
        StartCoroutine(MotionUtils.Linear(transform.position, toPosition, v3Value =>
        {
            transform.position = v3Value;
        },
        ()=> 
        {
            // The box stays axis aligned at angle 0 even though the object is rotated toward its
            // target.
            Collider2D[] hitColliders = Physics2D.OverlapBoxAll(transform.position, new Vector2(1.5f, 0.8f), 0f, targetLayerMask);

            foreach (var c in hitColliders)
            {
                if (GameStatic.isPVPMode)
                {
                    // && binds tighter than ||, so an enemy player hits Soldier tags and a
                    // non-enemy player hits Monster tags.
                    if (player.isEnemy && c.gameObject.CompareTag("Soldier") || !player.isEnemy && c.gameObject.CompareTag("Monster"))
                    {
                        IHealth health = c.gameObject.GetComponent<IHealth>();
                        IEffect effect = c.gameObject.GetComponent<IEffect>();
                        if (health != null && effect != null)
                        {
                            effect.Stun(timeStun);
                            health.ApplyDamage(id, damage);
                        }
                    }
                }
                else
                {
                    if (c.gameObject.CompareTag("Monster"))
                    {
                        MonsterBase monsterBase = c.gameObject.GetComponent<MonsterBase>();
                        IHealth health = c.gameObject.GetComponent<IHealth>();
                        IEffect effect = c.gameObject.GetComponent<IEffect>();
                        if (health != null && effect != null && !monsterBase.isTower)
                        {
                            effect.Stun(timeStun);
                            health.ApplyDamage(id, damage);
                        }
                    }
                }

            }
            // The soldier spawns at toPosition and is handed the owning player.
            GameManager.Instance.PoolSpawnSoldier(prefab61016, toPosition, Quaternion.identity, player);
            // Rotation is cleared before the play trigger, undoing the facing set in
            // OnObjectReuse.
            transform.rotation = Quaternion.Euler(0f, 0f, 0f);

            animator.SetTrigger("play");
        }, 2.5f));
          
    }
}
