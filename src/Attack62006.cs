/*
 * Melee-only attack: rolls damage between atkMin and atkMax and applies it to the PVP _soldierBase
 * or the PVE monsterBase, using the ApplyDamage overload that takes no soldier ID.
 */
using UnityEngine;
public class Attack62006 : SoldierAttackBase {
	#region Attack1
	public override void Attack1() {
		if (GameStatic.isPVPMode) {
			if (soldier.target != null && soldier._soldierBase != null) {
				float damage = (Random.Range (soldier.atkMin, soldier.atkMax));
				soldier._soldierBase.iHealth.ApplyDamage (damage);
			}
		} else {
			if (soldier.target != null && soldier.monsterBase != null) {
				float damage = (Random.Range (soldier.atkMin, soldier.atkMax));
				soldier.monsterBase.iHealth.ApplyDamage (damage);
			}
		}
	}
	#endregion
}
