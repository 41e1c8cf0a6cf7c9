/*
 * Deals one direct strike, rolled from atkMin and atkMax, to the soldier victim, or to monsterBase
 * when the monster is hypnotized.
 */
using UnityEngine;

public class Attack11002 : MonsterAttackBase {
	public override void Attack1 ()
	{
		if(monster.target != null) {
			if(monster.soldierBase!=null || monster.monsterBase != null) {
				// The same int fields feed Random.Range, so the roll is whole and below atkMax,
				// then widened to float.
				float damage = Random.Range(monster.atkMin, monster.atkMax);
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
