/*
 * Deals one direct strike to the monster's target, picking the soldier or the monster victim by
 * hypnosis state.
 */
using UnityEngine;

public class Attack11003 : MonsterAttackBase {
	public override void Attack1 ()
	{
		if(monster.target != null) {
			if(monster.soldierBase!=null || monster.monsterBase != null) {
				float damage = Random.Range(monster.atkMin, monster.atkMax);
				// When the monster is hypnotized, or no soldier is set, the hit goes to
				// monsterBase; with neither set, nothing is hit.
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
