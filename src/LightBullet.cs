/*
 * Light projectile that flies in a straight line with its collider off. On arrival it turns the
 * collider on and fades out over three seconds before deactivating. Targets entering during that
 * window choose sides by PVP mode and by whether the owning soldier is an enemy. They take area
 * damage, or single damage for camps, and end the bullet through the explode animation.
 */
using UnityEngine;

public class LightBullet : BulletBase, IReusable
{
    [SerializeField] Animator animator;
    [SerializeField] BoxCollider2D boxCollider;
    public SoldierController _soldier;

    Vector2 from;
    Vector2 to;

    Coroutine ctLaunch;

    public void Destroy()
    {
        if (ctLaunch != null)
        {
            StopCoroutine(ctLaunch);
            ctLaunch = null;
        }
        // Turning the collider off before deactivation keeps a reused bullet from hitting until
        // its next arrival.
        boxCollider.enabled = false;        
        gameObject.SetActive(false);
    }

    public void DestroyExplode()
    {
        animator.SetTrigger("play");
        if (ctLaunch != null)
        {
            StopCoroutine(ctLaunch);
            ctLaunch = null;
        }
        boxCollider.enabled = false;
        // The object stays active for 0.5 s after the play trigger before deactivating.
        StartCoroutine(CoroutineUtils.WaitSeconds(0.5f, ()=>
        {
            gameObject.SetActive(false);
        }));        
    }

    public void OnObjectReuse()
    {
        boxCollider.enabled = false;
    }

    public override void LinearLaunch(Vector3 from, Vector3 to, float speed)
    {
        base.LinearLaunch(from, to, speed);
        this.from = from;
        this.to = to;

        ctLaunch = StartCoroutine(MotionUtils.Linear(from, to, value =>
        {
            // Rotation is computed from the old position toward the next one before moving, so the
            // sprite faces its direction of travel.
            transform.rotation = Quaternion.AngleAxis(AngleRotate(transform.position, value), Vector3.forward);
            transform.position = value;
        }, () =>
        {
            boxCollider.enabled = true;
            FadeColor(()=>
            {
                Invoke("Destroy", 0.3f);
            });
        }, speed));
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
		if (GameStatic.isPVPMode)
		{
			// In PVP mode _soldier must be assigned; an enemy soldier's light hits Soldier tags,
			// and any other soldier's light hits Monster tags.
			if (_soldier.isEnemy)
			{
				if (collision.CompareTag("Soldier"))
				{
					IHealth health = collision.gameObject.GetComponent<IHealth>();
					if (health != null)
					{
						DestroyExplode();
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
						DestroyExplode();
						health.ApplyDamageToNeighbourOject(id, damage, radiusAoe);
					}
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
					DestroyExplode();
					health.ApplyDamageToNeighbourOject(id, damage, radiusAoe);
				}
			}
			if (collision.CompareTag("CampB"))
			{
				IHealth health = collision.gameObject.GetComponent<IHealth>();
				if (health != null)
				{
					DestroyExplode();
					// Camps take single-target damage rather than the area spread used for
					// monsters.
					health.ApplyDamage(damage);
				}
			}
		}
    }
}
