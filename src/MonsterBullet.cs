/*
 * Projectile fired by monsters, moved either by a curve coroutine or by a DOTween move, with depth
 * z set to the y coordinate. The collider is on at reuse, off during flight and on again at
 * arrival, where an animator trigger or a short delayed Destroy follows. Each reuse also arms a
 * 1.2 s lifetime. Hits pick sides from isHypnotize, deal single-target damage, may slow a
 * non-tower target, and spawn an explosion when a finish callback was given.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class MonsterBullet : BulletBase, IReusable
{
    [SerializeField] BoxCollider2D boxCollider;
	public Animator _anim;

	Coroutine ctLaunch;
    Tween tweenLaunch;

    System.Action<Vector3> callback;

    public bool timeSlow;

    public void OnObjectReuse()
    {
		boxCollider.enabled = true;
        // Clearing callback here means a launch without OnFinish does not inherit an earlier
        // launch's explosion behavior.
        callback = null;
        CancelInvoke("Destroy");
		// Cancelling first leaves only one pending lifetime, so each bullet deactivates 1.2 s
		// after its last reuse unless Destroy runs sooner.
		Invoke("Destroy", 1.2f);
    }

    public void Destroy()
    {
        // Destroy stops whichever mover is running, coroutine or tween, and clears both handles.
        if (ctLaunch != null)
        {
            StopCoroutine(ctLaunch);
            ctLaunch = null;
        }
        if (tweenLaunch != null)
        {
            tweenLaunch.Kill();
            tweenLaunch = null;
        }
        boxCollider.enabled = false;
        gameObject.SetActive(false);
    }

    public override void CurveLaunch(Vector2 from, Vector2 to, float speed, float gravity = 1, System.Action<Vector3> OnFinish = null)
    {
        base.CurveLaunch(from, to, speed, gravity, OnFinish);
        if (OnFinish != null)
        {
            callback = OnFinish;
        }
        boxCollider.enabled = false;
		ctLaunch = StartCoroutine(ProjectileUtils.Curve(from, to, value =>
        {
            transform.rotation = Quaternion.AngleAxis(AngleRotate(transform.position, value), Vector3.forward);
            // z copies y so depth follows height on screen, e.g. a point at y 3 sits at z 3.
            transform.position = new Vector3(value.x, value.y, value.y);
        }, () =>
        {
            boxCollider.enabled = true;
            if (OnFinish == null)
            {
				if (_anim != null)
				{
					_anim.SetTrigger("play");
				}
				else {				
					Invoke("Destroy", 0.3f);
				}
            }
			else
			{
                // The callback gets the landing position before the bullet ends, whichever of the
                // two end paths follows.
                OnFinish(transform.position);
				if (_anim != null)
				{
					_anim.SetTrigger("play");
				}
				else {
					Invoke("Destroy", 0.3f);
				}
			}
        }, speed, gravity));
    }


    public override void LinearLaunch(Vector3 from, Vector3 to, float speed)
    {
        base.LinearLaunch(from, to, speed);
        boxCollider.enabled = false;
        // from is not used here; the tween starts from the current position, and speed is units
        // per second.
        tweenLaunch = transform.DOMove(new Vector3(to.x, to.y, to.y), speed).SetEase(Ease.Linear).SetSpeedBased().OnComplete(() =>
        {
            boxCollider.enabled = true;
			if (_anim != null)
			{
				_anim.SetTrigger("play");
			}
			else
			{
				Invoke("Destroy", .15f);
			}
        });
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // isHypnotize swaps sides: normally Soldier and CampA are hit, and when it is set, Monster
        // and CampB are hit.
        if (!isHypnotize)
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
                    // The collider stays on after a hit, so each matching target entered before
                    // Destroy takes damage.
                    health.ApplyDamage(damage);
                    // Slow only applies to targets with SoldierBase that are not towers, and the
                    // target must also carry IEffect.
                    if(timeSlow && collision.gameObject.GetComponent<SoldierBase>()!=null && !collision.gameObject.GetComponent<SoldierBase>().isTower)
                    {                        
                        collision.gameObject.GetComponent<IEffect>().Slow();
                    }
                }
            }
            if (collision.CompareTag("CampA"))
            {
                // Camp health is read from the parent of the struck collider.
                IHealth health = collision.gameObject.transform.parent.GetComponent<IHealth>();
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
                    health.ApplyDamage(damage);
                    if (timeSlow && collision.GetComponent<MonsterBase>() != null && !collision.GetComponent<MonsterBase>().isTower)
                    {
                        collision.gameObject.GetComponent<IEffect>().Slow();
                    }
                }
            }
            if (collision.CompareTag("CampB"))
            {
                IHealth health = collision.gameObject.transform.parent.GetComponent<IHealth>();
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
