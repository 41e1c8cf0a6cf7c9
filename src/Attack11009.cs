/*
 * Defines one monster's attacks: Attack1 hits the current target once, and Skill1 damages every
 * Soldier-tagged collider within 0.75 units of the monster's centre.
 */
using DG.Tweening;
using UnityEngine;

public class Attack11009 : MonsterAttackBase
{
	public override void Attack1()
	{
		if (!(monster.target != null) || (!(monster.soldierBase != null) && !(monster.monsterBase != null)))
		{
			return;
		}
		float damage = Random.Range(monster.atkMin, monster.atkMax);
		if (!monster.isHypnotize && monster.soldierBase != null)
		{
			monster.soldierBase.iHealth.ApplyDamage(damage);
		}
		else if (monster.monsterBase != null)
		{
			monster.monsterBase.iHealth.ApplyDamage(damage);
		}
	}

	public override void Skill1()
	{
		Collider2D[] colliders = Physics2D.OverlapCircleAll(monster.centerPoint, 0.75f, monster.targetLayerMask);
		foreach (Collider2D col in colliders)
		{
			if (col.gameObject.CompareTag("Soldier") && col.gameObject.GetComponent<IHealth>() != null)
			{
				// Each soldier in the circle gets its own roll, tripled, so a roll of 12 deals 36
				// to that soldier.
				float damage = Random.Range(monster.atkMin, monster.atkMax);
				col.gameObject.GetComponent<IHealth>().ApplyDamage(damage * 3f);
			}
		}
	}
}
