/*
 * Gives a monster two melee strikes against its current target: Attack1 applies one roll directly,
 * and Attack2 passes the roll with a 0.1 factor to the target's ApplyDamageToNeighbourOject.
 */
using UnityEngine;

public class Attack11012 : MonsterAttackBase
{
	public override void Attack1()
	{
		if (!(monster.target != null) || (!(monster.soldierBase != null) && !(monster.monsterBase != null)))
		{
			return;
		}
		float damage = Random.Range(monster.atkMin, monster.atkMax);
		// A soldier target is chosen unless hypnotized; otherwise, or with no soldier set, the
		// monster target is hit.
		if (!monster.isHypnotize && monster.soldierBase != null)
		{
			monster.soldierBase.iHealth.ApplyDamage(damage);
		}
		else if (monster.monsterBase != null)
		{
			monster.monsterBase.iHealth.ApplyDamage(damage);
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
			monster.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.1f);
		}
		else if (monster.monsterBase != null)
		{
			monster.monsterBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.1f);
		}
	}
}
