/*
 * Gives the soldier a single-target hit, a neighbour-damage hit, and a skill that spawns a
 * Skill1__63003 effect on itself. Attacks use _soldierBase in PVP mode and monsterBase otherwise,
 * and they are skipped when target or that reference is null.
 */
using UnityEngine;
public class Attack63003 : SoldierAttackBase {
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
			// The effect spawns at this soldier's own position and rotation, yet it still needs a
			// target; the soldier is assigned so the effect's trigger handler can read its side
			// and attack range.
			GameObject skill = Instantiate (_skill1, transform.position, transform.rotation);
			skill.GetComponent<Skill1__63003> ().soldier = soldier;
		}
	}
	#endregion
}
