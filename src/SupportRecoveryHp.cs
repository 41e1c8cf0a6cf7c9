/*
 * Pooled healing area: Soldier-tagged objects entering it get RecoverHp with an amount based on
 * the level of skill slot 1. This class sets no timer for Destroy.
 */
using UnityEngine;

public class SupportRecoveryHp : MonoBehaviour, IReusable
{
	[SerializeField]
	private BoxCollider2D boxCollider;

	private int _hp;

	public void Destroy()
	{
		boxCollider.enabled = false;
		base.gameObject.SetActive(false);
	}

	public void OnObjectReuse()
	{
		boxCollider.enabled = true;
		// The amount is rounded to a whole number once per reuse, so a later skill level change
		// only applies to the next reuse.
		_hp = Mathf.RoundToInt(Formula.CalcStatSkill(64, GameStatic.SkillPrefs[1].Level));
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("Soldier"))
		{
			IEffect effect = collision.gameObject.GetComponent<IEffect>();
			if (effect != null)
			{
				effect.RecoverHp(5f, 0.5f, _hp);
			}
		}
	}
}
