/*
 * Deals one direct strike to the monster's target. The victim is the soldier, or monsterBase when
 * the monster is hypnotized or has no soldier.
 */
using UnityEngine;

public class Attack11001 : MonsterAttackBase {
	
	public override void Attack1 ()
	{
		if(monster.target != null) {
			if(monster.soldierBase!=null || monster.monsterBase != null) {
				// The roll is an int, so Random.Range excludes atkMax: atkMin 10 and atkMax 15
				// give 10 to 14.
				int damage = Random.Range(monster.atkMin, monster.atkMax);
				if(!monster.isHypnotize && monster.soldierBase != null) {
					monster.soldierBase.iHealth.ApplyDamage(damage);
				}
				else if(monster.monsterBase != null) {
					monster.monsterBase.iHealth.ApplyDamage(damage);
				}
			}
		}
	}
}
