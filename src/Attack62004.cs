/*
 * Gives the soldier a melee hit on its target, a pooled projectile fired at the target's centre
 * point, and a skill that spawns three tree objects beside it. Each attack picks the opponent by
 * mode: in PVP it uses the soldier's _soldierBase, otherwise its monsterBase. An attack does
 * nothing unless both target and that reference are set. Start creates pools of both prefabs, and
 * Attack2 takes its bullets from the bullPrefab pool through ReuseObject.
 */
using UnityEngine;
public class Attack62004 : SoldierAttackBase {
	public GameObject treeObject;
	public GameObject bullPrefab;
	public Transform bullPosition;
	#region Start
	public override void Start() {
		// Both pools hold 5 objects and are parented to the soldier's parent transform, so spawned
		// bullets and trees sit beside the soldier rather than under it.
		PoolManager.instance.CreatePool(bullPrefab, 5, soldier.selfTransform.parent);
		PoolManager.instance.CreatePool (treeObject, 5, soldier.selfTransform.parent);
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
	#region Attack2
	public override void Attack2() {
		if (GameStatic.isPVPMode) {
			if (soldier.target != null && soldier._soldierBase != null) {
				GameObject go = PoolManager.instance.ReuseObject (bullPrefab, bullPosition.position, Quaternion.identity);
				go.GetComponent<BulletLauncher> ().atkDamage = Random.Range (soldier.atkMin, soldier.atkMax);
				go.GetComponent<BulletLauncher> ().LinearLaunch (soldier._soldierBase.centerPoint);
				go.GetComponent<BulletLauncher> ().targetTag = soldier._soldierBase.tag;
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
		base.Skill1 ();
		for (int i = -1; i < 2; i++) {
			// With isFacing true the trees appear 0.5 to the left, otherwise 0.5 to the right; i
			// of -1, 0 and 1 stacks them at y offsets -0.25, 0 and 0.25.
			var bornPosX = transform.position.x + ((soldier.isFacing) ? -0.5f : 0.5f);
			var bornPosY = transform.position.y + i * 0.25f;
			// The z coordinate takes the soldier's y position, not its z.
			Vector3 bornPos = new Vector3 (bornPosX, bornPosY, soldier.selfTransform.position.y);
			GameManager.Instance.PoolSpawnSoldier (treeObject, bornPos, Quaternion.identity, soldier);
		}
	}
	#endregion
}
