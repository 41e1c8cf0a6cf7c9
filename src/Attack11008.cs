/*
 * Gives a monster a single-target hit and a hit through ApplyDamageToNeighbourOject with 0.1. A
 * skill calls that same method with five times the roll and 0.3.
 */
using UnityEngine;

public class Attack11008 : MonsterAttackBase {
	public override void Attack1 ()
	{
		if(monster.target != null) {
			if(monster.soldierBase!=null || monster.monsterBase != null) {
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
	
	public override void Attack2 ()
	{
		if(monster.target != null) {
			if(monster.soldierBase!=null || monster.monsterBase != null) {
				float damage = Random.Range(monster.atkMin, monster.atkMax);
				if(!monster.isHypnotize && monster.soldierBase != null) {
					// The second argument is 0.1 here and 0.3 in Skill1.
					monster.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.1f);
				}
				else if(monster.monsterBase != null) {
					monster.monsterBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.1f);
				}
			}
		}
	}
	public override void Skill1 ()
	{
		// Skill1 ignores hypnosis and monsterBase and acts only when a soldier is set. A roll of
		// 12 sends 60.
		if(monster.target != null && monster.soldierBase !=null ) {
			float damage = Random.Range(monster.atkMin, monster.atkMax);
			monster.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage*5, 0.3f);
		}
	}
}
