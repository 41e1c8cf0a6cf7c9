/*
 * Gives a monster a strike that always deals one roll and then, with a 10% chance, breaks a
 * non-tower target's armour.
 */
using UnityEngine;

public class Attack12003 : MonsterAttackBase
{
	public override void Attack1()
	{
		if (!(monster.target != null) || (!(monster.soldierBase != null) && !(monster.monsterBase != null)) || (!(monster.soldierBase != null) && !(monster.monsterBase != null)))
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
		// Random.value lies in 0 to 1, so a value below 0.1 happens about once in ten strikes;
		// otherwise the method ends after the damage.
		if (!(Random.value < 0.1f))
		{
			return;
		}
		if (monster.target != null)
		{
			monster.gameManager.addArmorBreakingEffect(monster.target.transform.position);
		}
		if (!monster.isHypnotize && monster.soldierBase != null && !monster.soldierBase.isTower)
		{
			monster.soldierBase.iEffect.ArmorBreaking(10f);
		}
		else if (monster.monsterBase != null && !monster.monsterBase.isTower)
		{
			monster.monsterBase.iEffect.ArmorBreaking(10f);
		}
	}
}
