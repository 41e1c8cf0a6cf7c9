/*
 * Gives a monster a single melee strike; with integer bounds Random.Range excludes atkMax, so
 * atkMin 10 and atkMax 20 roll 10 to 19.
 */
using UnityEngine;

public class Attack12001 : MonsterAttackBase
{
	public override void Attack1()
	{
		if (!(monster.target != null) || (!(monster.soldierBase != null) && !(monster.monsterBase != null)))
		{
			return;
		}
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
