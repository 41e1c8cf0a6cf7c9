/*
 * Gives a monster a plain strike, a neighbour-spreading strike and a charge: when isSpecialAtk is
 * set and the target is not a tower, Attack1 moves the monster onto the target and MakeDamage
 * lands the hit on arrival.
 */
using DG.Tweening;
using UnityEngine;

public class Attack11011 : MonsterAttackBase
{
	public override void Attack1()
	{
		if (!(monster.target != null) || (!(monster.soldierBase != null) && !(monster.monsterBase != null)))
		{
			return;
		}
		float damage = Random.Range(monster.atkMin, monster.atkMax);
		if (monster.isSpecialAtk && ((monster.soldierBase != null && !monster.soldierBase.isTower) || (monster.monsterBase != null && !monster.monsterBase.isTower)))
		{
			Vector3 position = monster.target.transform.position;
			// The destination is captured now, so a target that moves later is not followed;
			// SetSpeedBased makes 5 a speed in units per second rather than a duration.
			base.transform.DOMove(position, 5f).SetSpeedBased().OnComplete(MakeDamage);
		}
		else if (!monster.isHypnotize && monster.soldierBase != null)
		{
			monster.soldierBase.iHealth.ApplyDamage(damage * 1.3f);
		}
		else if (monster.monsterBase != null)
		{
			monster.monsterBase.iHealth.ApplyDamage(damage * 1.3f);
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
			monster.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.3f);
		}
		else if (monster.monsterBase != null)
		{
			monster.monsterBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.3f);
		}
	}

	private void MakeDamage()
	{
		float damage = Random.Range(monster.atkMin, monster.atkMax);
		// The target is rechecked because it may be gone when the tween ends; a monster target is
		// hit only while hypnotized, and a hit also stuns for 3.
		if (monster.target != null && monster.soldierBase != null && !monster.isHypnotize)
		{
			monster.soldierBase.iEffect.Stun(3f);
			monster.soldierBase.iHealth.ApplyDamage(damage * 1.5f);
		}
		else if (monster.target != null && monster.monsterBase != null && monster.isHypnotize)
		{
			monster.monsterBase.iEffect.Stun(3f);
			monster.monsterBase.iHealth.ApplyDamage(damage * 1.5f);
		}
	}
}
