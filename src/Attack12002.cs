/*
 * Gives a monster a strike that, when isSpecialAtk is set, breaks the target's armour instead of
 * damaging it.
 */
using UnityEngine;

public class Attack12002 : MonsterAttackBase
{
	public override void Attack1()
	{
		if (!(monster.target != null) || (!(monster.soldierBase != null) && !(monster.monsterBase != null)))
		{
			return;
		}
		if (!monster.isSpecialAtk)
		{
			// Without the special flag, one roll hits the soldier target, or the monster target
			// while hypnotized.
			int damage = Random.Range(monster.atkMin, monster.atkMax);
			if (!monster.isHypnotize && monster.soldierBase != null)
			{
				monster.soldierBase.iHealth.ApplyDamage(damage);
			}
			else if (monster.monsterBase != null)
			{
				monster.monsterBase.iHealth.ApplyDamage(damage);
			}
		}
		else if ((monster.monsterBase != null && !monster.monsterBase.isTower) || (monster.soldierBase != null && !monster.soldierBase.isTower))
		{
			if (!monster.isHypnotize && monster.soldierBase != null)
			{
				monster.soldierBase.iEffect.ArmorBreaking(12f);
			}
			else if (monster.monsterBase != null)
			{
				monster.monsterBase.iEffect.ArmorBreaking(12f);
			}
		}
		else
		{
			int damage = Random.Range(monster.atkMin, monster.atkMax);
			if (!monster.isHypnotize && monster.soldierBase != null)
			{
				monster.soldierBase.iHealth.ApplyDamage(damage);
			}
			else if (monster.monsterBase != null)
			{
				monster.monsterBase.iHealth.ApplyDamage(damage);
			}
		}
	}
}
