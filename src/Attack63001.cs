/*
 * Gives the soldier a single-target hit, a neighbour-damage hit, and a skill that drops a _skill1
 * effect on the target's position. Attacks choose _soldierBase in PVP mode and monsterBase
 * otherwise, and they are skipped when target or that reference is null.
 */
using UnityEngine;
public class Attack63001 : SoldierAttackBase {
	public GameObject _skill1;
	#region Attack1
	public override void Attack1() {
		if (GameStatic.isPVPMode) {
			if (soldier.target != null && soldier._soldierBase != null) {
				float damage = (Random.Range (soldier.atkMin, soldier.atkMax));
				soldier._soldierBase.iHealth.ApplyDamage ((int)soldier.selfID, damage);
			}
		} else {
			if (soldier.target != null && soldier.monsterBase != null) {
				float damage = (Random.Range (soldier.atkMin, soldier.atkMax));
				soldier.monsterBase.iHealth.ApplyDamage ((int)soldier.selfID, damage);
			}
		}
	}
	#endregion
	#region Attack2
	public override void Attack2() {
		if (GameStatic.isPVPMode) {
			if (soldier.target != null && soldier._soldierBase != null) {
				float damage = (Random.Range (soldier.atkMin, soldier.atkMax));
				soldier._soldierBase.iHealth.ApplyDamageToNeighbourOject ((int)soldier.selfID, damage, 0.1f);
			}
		} else {
			if (soldier.target != null && soldier.monsterBase != null) {
				float damage = (Random.Range (soldier.atkMin, soldier.atkMax));
				soldier.monsterBase.iHealth.ApplyDamageToNeighbourOject ((int)soldier.selfID, damage, 0.1f);
			}
		}
	}
	#endregion
	#region Skill1
	public override void Skill1() {		
		if (soldier.target != null) {
			// The effect is given this soldier right after it is instantiated, because
			// Skill1__63001.MakeDamage reads the soldier's layer mask, side, ID and attack range
			// when it runs.
			GameObject skill = Instantiate (_skill1, soldier.target.transform.position, Quaternion.identity);
			skill.GetComponent<Skill1__63001> ().soldier = soldier;
		}
	}
	#endregion
}
