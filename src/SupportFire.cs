/*
 * Pooled strike that drops onto a target point and then damages one non-tower monster. The damage
 * is fixed when the object is reused, from the level of skill slot 0. The collider stays off until
 * the fall ends.
 */
using DG.Tweening;
using UnityEngine;

public class SupportFire : MonoBehaviour, IReusable
{
	[SerializeField]
	private Animator animator;

	[SerializeField]
	private BoxCollider2D boxCollider;

	[HideInInspector]
	public Vector3 targetPos;

	private float _damage;

	public void Destroy()
	{
		base.gameObject.SetActive(false);
		boxCollider.enabled = false;
	}

	public void OnObjectReuse()
	{
		_damage = Formula.CalcStatSkill(233, GameStatic.SkillPrefs[0].Level);
		boxCollider.enabled = false;
		SoundManager.Play("SkillSupportFireFlySFX");
		// From() moves the object from 4 units above targetPos.y down to its current y over 1 s.
		// Enabling the collider only on landing means nothing is hit during the fall.
		base.transform.DOMoveY(this.targetPos.y + 4f, 1f).From<Tweener>().SetEase(Ease.Linear)
			.OnComplete(delegate
			{
				this.boxCollider.enabled = true;
				this.animator.SetTrigger("play");
				SoundManager.Play("SkillSupportFireBumSFX");
			});
	}

	public void Dead()
	{
		boxCollider.enabled = false;
		animator.SetTrigger("dead");
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("Monster")) {
			MonsterBase monsterBase = collision.gameObject.GetComponent<MonsterBase>();
			IHealth iHealth = collision.gameObject.GetComponent<IHealth>();

			// Disabling the collider before applying damage limits each strike to the first
			// qualifying monster. A Monster-tagged object without a MonsterBase would throw here
			// when it has an IHealth.
			if (iHealth != null && !monsterBase.isTower) {
				boxCollider.enabled = false;
				iHealth.ApplyDamage(_damage);
			}
		}
	}
}
