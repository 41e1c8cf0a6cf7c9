/*
 * Melee attacks for one monster, including a three-step skill that shares one collider list:
 * AttackSkillFirst scans a 0.75-unit circle into colTargets, and AttackSkillAhead and
 * AttackSkillBack reuse that list without rescanning, hitting the same side and the opposite side.
 */
using DG.Tweening;
using UnityEngine;

public class Attack11010 : MonsterAttackBase
{
	/// <summary>
	/// Set only by AttackSkillFirst while not hypnotized; until then it is null, so
	/// AttackSkillAhead or AttackSkillBack run unhypnotized before it would throw inside their
	/// foreach.
	/// </summary>
	private Collider2D[] colTargets;

	public override void Attack1()
	{
		if (!(monster.target != null) || (!(monster.soldierBase != null) && !(monster.monsterBase != null)))
		{
			return;
		}
		float damage = Random.Range(monster.atkMin, monster.atkMax);
		if (!monster.isHypnotize && monster.soldierBase != null)
		{
			monster.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.2f);
		}
		else if (monster.monsterBase != null)
		{
			monster.monsterBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.2f);
		}
	}

	public override void Attack2()
	{
		if (!(monster.target != null) || (!(monster.soldierBase != null) && !(monster.monsterBase != null)))
		{
			return;
		}
		float damage = Random.Range(monster.atkMin, monster.atkMax);
		if (!monster.isHypnotize && monster.soldierBase != null)
		{
			monster.soldierBase.iHealth.ApplyDamage(damage * 1.2f);
		}
		else if (monster.monsterBase != null)
		{
			monster.monsterBase.iHealth.ApplyDamage(damage * 1.2f);
		}
	}

	public override void Skill1()
	{
		Collider2D[] colliders = Physics2D.OverlapCircleAll(monster.centerPoint, 0.75f, monster.targetLayerMask);
		foreach (Collider2D col in colliders)
		{
			if (col.gameObject.CompareTag("Soldier") && col.gameObject.GetComponent<IHealth>() != null)
			{
				float damage = Random.Range(monster.atkMin, monster.atkMax);
				col.gameObject.GetComponent<IHealth>().ApplyDamage(damage * 1.5f);
			}
		}
	}

	public void AttackSkillAhead()
	{
		float damage = Random.Range(monster.atkMin, monster.atkMax);
		if (!monster.isHypnotize)
		{
			foreach (Collider2D col in colTargets)
			{
				// Only Soldier-tagged colliders with IHealth at or left of this object's x are
				// hit, each for the shared roll divided by 1.5, so a roll of 15 deals 10.
				if (!col.gameObject.CompareTag("Soldier") || !(col.transform.position.x <= base.transform.position.x) || col.gameObject.GetComponent<IHealth>() == null)
				{
					continue;
				}
				col.gameObject.GetComponent<IHealth>().ApplyDamage(damage / 1.5f);
			}
		}
		else
		{
			// While hypnotized the cached list is ignored and the full roll goes to the current
			// monster target.
			monster.monsterBase.iHealth.ApplyDamage(damage);
		}
		// Reflection depends only on the soldier target's isReflect, not on hypnotize, and passes
		// this object and half the roll to its ReflectDamage.
		if ((bool)monster.soldierBase && monster.soldierBase.isReflect)
		{
			monster.soldierBase.ReflectDamage(base.gameObject, damage * 0.5f);
		}
		SoundManager.Play("MeleeAttackSFX");
	}

	public void AttackSkillBack()
	{
		float damage = Random.Range(monster.atkMin, monster.atkMax);
		if (!monster.isHypnotize)
		{
			foreach (Collider2D col in colTargets)
			{
				// Mirror of AttackSkillAhead: only soldiers strictly right of this object's x,
				// taken from the list cached by AttackSkillFirst.
				if (!col.gameObject.CompareTag("Soldier") || !(col.transform.position.x > base.transform.position.x) || col.gameObject.GetComponent<IHealth>() == null)
				{
					continue;
				}
				col.gameObject.GetComponent<IHealth>().ApplyDamage(damage / 1.5f);
			}
		}
		else
		{
			monster.monsterBase.iHealth.ApplyDamage(damage);
		}
		if ((bool)monster.soldierBase && monster.soldierBase.isReflect)
		{
			monster.soldierBase.ReflectDamage(base.gameObject, damage * 0.5f);
		}
		SoundManager.Play("MeleeAttackSFX");
	}

	public void AttackSkillFirst()
	{
		float damage = Random.Range(monster.atkMin, monster.atkMax);
		if (!monster.isHypnotize)
		{
			// Refreshes the shared list that the later two steps read; it is not refreshed while
			// hypnotized.
			colTargets = Physics2D.OverlapCircleAll(monster.centerPoint, 0.75f, monster.targetLayerMask);
			foreach (Collider2D col in colTargets)
			{
				if (!col.gameObject.CompareTag("Soldier") || !(col.transform.position.x <= base.transform.position.x) || col.gameObject.GetComponent<IHealth>() == null)
				{
					continue;
				}
				col.gameObject.GetComponent<IHealth>().ApplyDamage(damage / 1.5f);
			}
		}
		else
		{
			monster.monsterBase.iHealth.ApplyDamage(damage);
		}
		if ((bool)monster.soldierBase && monster.soldierBase.isReflect)
		{
			monster.soldierBase.ReflectDamage(base.gameObject, damage * 0.5f);
		}
		SoundManager.Play("MeleeAttackSFX");
	}
}
