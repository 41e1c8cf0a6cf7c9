/*
 * Gives the soldier a neighbour-damage hit in Attack1, a pooled BulletLauncher projectile in
 * Attack2, and a skill that spawns one fire object near itself. PVP mode targets _soldierBase and
 * other modes target monsterBase, and each attack is skipped unless both target and that reference
 * are set.
 */
using UnityEngine;
public class Attack63004 : SoldierAttackBase {
	public GameObject fireObject;
	public GameObject bullPrefab;
	public Transform bullPosition;

	#region Attack1
	public override void Attack1() {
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
	#region Attack2
	public override void Attack2() {
		if (GameStatic.isPVPMode) {
			if (soldier.target != null && soldier._soldierBase != null) {
				GameObject go = PoolManager.instance.ReuseObject (bullPrefab, bullPosition.position, Quaternion.identity);
				// The launcher gets a fresh damage roll and is launched at the opponent's centre
				// point; its targetTag is copied from the opponent after the launch.
				go.GetComponent<BulletLauncher> ().atkDamage = Random.Range (soldier.atkMin, soldier.atkMax);
				go.GetComponent<BulletLauncher> ().LinearLaunch (soldier._soldierBase.centerPoint);
				go.GetComponent<BulletLauncher>().targetTag = soldier._soldierBase.tag;
			}
		} else {
			if (soldier.target != null && soldier.monsterBase != null) {
				GameObject go = PoolManager.instance.ReuseObject (bullPrefab, bullPosition.position, Quaternion.identity);
				go.GetComponent<BulletLauncher> ().atkDamage = Random.Range (soldier.atkMin, soldier.atkMax);
				go.GetComponent<BulletLauncher> ().LinearLaunch (soldier.monsterBase.centerPoint);
				go.GetComponent<BulletLauncher> ().targetTag = soldier.monsterBase.tag;
			} 
		}
	}
	#endregion
	#region Skill1
	public override void Skill1() {
		// The fire object lands at a random point within one unit of the soldier, with z set to 0
		// by the Vector2 cast, and it is spawned with this soldier as owner.
		Vector3 pos = (Vector2)transform.position + Random.insideUnitCircle;
		GameManager.Instance.PoolSpawnSoldier (fireObject, pos, Quaternion.identity, soldier);
	}
	#endregion
}
