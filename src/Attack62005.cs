/*
 * Deals random atkMin–atkMax damage to the current opponent, as a single hit in Attack1 or through
 * the neighbour-damage call in Attack2, and has a skill that spawns two ghost objects near the
 * soldier. The opponent is the soldier's _soldierBase in PVP mode and its monsterBase otherwise,
 * and each attack is skipped if target or that reference is null.
 */
using UnityEngine;
public class Attack62005 : SoldierAttackBase {
	public GameObject ghostPrefab;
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
		for (int i = 0; i < 2; i++) {
			// Casting to Vector2 drops z, so each ghost lands within one unit of the soldier at z
			// 0.
			Vector3 pos = (Vector2)transform.position + Random.insideUnitCircle;
			GameManager.Instance.PoolSpawnSoldier (ghostPrefab, pos, Quaternion.identity, soldier);
		}
	}
	#endregion
}
