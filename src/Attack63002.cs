/*
 * A soldier with a melee hit, a pooled bullet fired from bullPosition at the opponent's centre
 * point, and a skill that places a Skill1__63002_Parent spawner on the target. The opponent is
 * _soldierBase in PVP mode and monsterBase otherwise, and every action needs a non-null target.
 */
using UnityEngine;
public class Attack63002 : SoldierAttackBase {
	public GameObject bulletPrefab;
	public Transform bullPosition;
	public GameObject skill1Parent;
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
				GameObject go = PoolManager.instance.ReuseObject (bulletPrefab, bullPosition.position, Quaternion.identity);
				BulletBase bull = go.GetComponent<BulletBase> ();
				// Only the PVP branch hands this soldier to the bullet's LightBullet component.
				bull.GetComponent<LightBullet> ()._soldier = soldier;
				bull.damage = Random.Range (soldier.atkMin, soldier.atkMax);
				// Each bullet gets an area radius of 0.05 and its own damage roll, then
				// LinearLaunch sends it from bullPosition to the centre point with 7 as its third
				// argument.
				bull.radiusAoe = 0.05f;
				bull.LinearLaunch (bullPosition.position, soldier._soldierBase.centerPoint, 7);
			}
		} else {
			if (soldier.target != null && soldier.monsterBase != null) {
				GameObject go = PoolManager.instance.ReuseObject (bulletPrefab, bullPosition.position, Quaternion.identity);
				BulletBase bull = go.GetComponent<BulletBase> ();
				bull.damage = Random.Range (soldier.atkMin, soldier.atkMax);
				bull.radiusAoe = 0.05f;
				bull.LinearLaunch (bullPosition.position, soldier.monsterBase.centerPoint, 7);
			} 
		}
	}
	#endregion
	#region Skill1
	public override void Skill1() {		
		if (soldier.target != null) {
			// The spawner is given this soldier at once, so each child strike it creates can copy
			// it.
			GameObject skill = Instantiate (skill1Parent, soldier.target.transform.position, transform.rotation);
			skill.GetComponent<Skill1__63002_Parent> ().soldier = soldier;
		}
	}
	#endregion
}
