/*
 * Pooled mist area that gives each Soldier-tagged object entering it a 5 s Mist effect with an
 * armor value based on the level of skill slot 2. It turns itself off 5 s after reuse.
 */
using UnityEngine;

public class SupportMist : MonoBehaviour, IReusable
{
	[SerializeField]
	private BoxCollider2D boxCollider;

	private int _armor;

	public void Destroy()
	{
		boxCollider.enabled = false;
		base.gameObject.SetActive(false);
	}

	public void OnObjectReuse()
	{
		_armor = Mathf.RoundToInt(Formula.CalcStatSkill(48, GameStatic.SkillPrefs[2].Level));
		boxCollider.enabled = true;
		// Invoke by name schedules this object's own Destroy, which ends the area 5 s after reuse.
		base.Invoke("Destroy", 5f);
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("Soldier"))
		{
			IEffect effect = collision.gameObject.GetComponent<IEffect>();
			if (effect != null)
			{
				effect.Mist(_armor, 5f);
			}
		}
	}
}
