/*
 * A pooled fire projectile flies straight toward a target object and turns each step to point at
 * it. It deals damage on trigger contact or, once the flight ends, to every matching collider
 * within 0.1 units. In PvP, the owning player's isEnemy flag picks the tag it hits. Otherwise it
 * hits "Monster" and "CampB". It deactivates after the first damaging contact or after the
 * end-of-flight check.
 */
using UnityEngine;

public class Fire__90005 : BulletBase, IReusable
{

    [SerializeField]
    private BoxCollider2D boxCollider;
    public PlayerController _player;

    public void OnObjectReuse()
    {
        // The hit collider starts disabled on every reuse, so a recycled projectile does not
        // collide before it is launched.
        boxCollider.enabled = false;
    }
    public void Destroy()
    {
        gameObject.SetActive(false);
    }
    public override void LinearLaunchObject(Vector3 from, GameObject to, float speed)
    {
        base.LinearLaunchObject(from, to, speed);
        StartCoroutine(MotionUtils.LinearObject(from, to,
            (Vector3 value) =>
            {
                // The angle is taken from the current position to the target's current position
                // before moving, so the fire keeps pointing at a moving target.
                transform.rotation = Quaternion.AngleAxis(AngleRotate(transform.position, to.transform.position), Vector3.forward);
                transform.position = value;
            },
            () =>
           {
               // Runs once the linear motion finishes and settles any hits the trigger missed.
               CheckCollision();
           }, speed));
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (GameStatic.isPVPMode)
        {
            // The non-enemy player's fire hits "Monster", and the enemy player's fire hits
            // "Soldier".
            if ((!_player.isEnemy && collision.gameObject.CompareTag("Monster")) || (_player.isEnemy && collision.gameObject.CompareTag("Soldier")))
            {
                var health = collision.gameObject.GetComponent<IHealth>();
                if (health != null)
                {
                    // Trigger hits on units use the neighbour variant with this bullet's id and
                    // 0.1f, while CampB and the end-of-flight check use plain ApplyDamage.
                    health.ApplyDamageToNeighbourOject(id, damage, 0.1f);
                    boxCollider.enabled = false;
                    Destroy();
                }
            }
        }
        else
        {
            if (collision.gameObject.CompareTag("Monster"))
            {
                var health = collision.gameObject.GetComponent<IHealth>();
                if (health != null)
                {
                    health.ApplyDamageToNeighbourOject(id, damage, 0.1f);
                    boxCollider.enabled = false;
                    Destroy();
                }
            }
            if (collision.CompareTag("CampB"))
            {
                var health = collision.gameObject.GetComponent<IHealth>();
                if (health != null)
                {
                    health.ApplyDamage(damage);
                    boxCollider.enabled = false;
                    Destroy();
                }
            }
        }
    }
    private void CheckCollision()
    {
        // Only colliders on the owning player's layerMask within 0.1 units of the end point are
        // damaged; each one with an IHealth is hit.
        var collider2Ds = Physics2D.OverlapCircleAll(transform.position, 0.1f, _player.layerMask);
        bool hitMonster = false;
        for (int i = 0; i < collider2Ds.Length; i++)
        {
            if (GameStatic.isPVPMode)
            {
                if (collider2Ds[i].gameObject.CompareTag(_player.isEnemy ? "Soldier" : "Monster"))
                {
                    var health = collider2Ds[i].gameObject.GetComponent<IHealth>();
                    if (health != null)
                    {
                        health.ApplyDamage(damage);
                        hitMonster = true;
                    }
                }
            }
            else
            {
                if (collider2Ds[i].gameObject.CompareTag("Monster"))
                {
                    var health = collider2Ds[i].gameObject.GetComponent<IHealth>();
                    if (health != null)
                    {
                        health.ApplyDamage(damage);
                        hitMonster = true;
                    }
                }
                if (collider2Ds[i].CompareTag("CampB"))
                {
                    var health = collider2Ds[i].gameObject.GetComponent<IHealth>();
                    if (health != null)
                    {
                        health.ApplyDamage(damage);
                        hitMonster = true;
                    }
                }
            }
        }
        // Deactivates whether or not anything was hit, so a flight never outlives its end point.
        Destroy();
    }

}
