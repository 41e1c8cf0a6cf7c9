/*
 * Gives a monster one melee strike: a roll between atkMin and atkMax goes to the soldier target,
 * or to the monster target while hypnotized.
 */
using UnityEngine;

public class Attack11015 : MonsterAttackBase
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
}
