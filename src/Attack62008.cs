/*
 * A soldier with a fixed ten-second life: Start schedules its death, and until then it deals
 * atkMin–atkMax damage to the opponent. The damage is applied directly in Attack1 and through the
 * neighbour-damage call in Attack2. Both calls use the overloads that take no soldier ID.
 */
using UnityEngine;
public class Attack62008 : SoldierAttackBase {
	#region Start
	public override void Start() {		
		// The lambda runs once after 10 seconds and calls Dead whatever the soldier's health or
		// target.
		StartCoroutine (CoroutineUtils.WaitSeconds (10, ()=> {
			soldier.Dead();
		}));
	}
	#endregion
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
	#region Attack2
	public override void Attack2() {
		if (GameStatic.isPVPMode) {
			if (soldier.target != null && soldier._soldierBase != null) {
				float damage = (Random.Range (soldier.atkMin, soldier.atkMax));
				soldier._soldierBase.iHealth.ApplyDamageToNeighbourOject (damage, 0.2f);
			}
		} else {
			if (soldier.target != null && soldier.monsterBase != null) {
				float damage = (Random.Range (soldier.atkMin, soldier.atkMax));
				soldier.monsterBase.iHealth.ApplyDamageToNeighbourOject (damage, 0.2f);
			}
		}
	}
	#endregion
}
