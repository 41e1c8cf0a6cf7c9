/*
 * Hits the opponent for atkMin–atkMax damage, and its skill replaces this soldier with a
 * prefab62003 spawn at the same spot.
 */
using UnityEngine;
public class Attack62007 : SoldierAttackBase {
	public GameObject prefab62003;
	#region Start
	public override void Start () {
		base.Start ();
	}
	#endregion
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
	#region Skill1
	public override void Skill1() {
		// The spawn comes first, taking the soldier's position and the soldier as owner, and only
		// then is the soldier killed.
		GameManager.Instance.PoolSpawnSoldier (prefab62003, soldier.selfTransform.position, Quaternion.identity,soldier);
		soldier.Dead ();
	}
	#endregion
}
