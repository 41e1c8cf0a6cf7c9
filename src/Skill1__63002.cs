/*
 * One child strike of the Skill1__63002_Parent spawner: MakeDamage hits opposing colliders within
 * 0.5 on the soldier's layer for a fifth of an atkMin–atkMax roll, and DestroyObject removes the
 * strike.
 */
using UnityEngine;
public class Skill1__63002 : MonoBehaviour {
	[HideInInspector]
	public SoldierController soldier;
	public void DestroyObject () {
		Destroy (this.gameObject);
	}
	public void MakeDamage ()	{
		Collider2D[] hitColliders = Physics2D.OverlapCircleAll (transform.position, 0.5f, 1 << LayerMask.NameToLayer(soldier._nameLayerMask));
		foreach (Collider2D col in hitColliders) {
			if (GameStatic.isPVPMode) {
				// In PVP the collider must carry both SoldierBase and IEffect, and the soldier's
				// isEnemy flag decides whether Soldier or Monster tags are hit.
				SoldierBase soldierBase = col.gameObject.GetComponent<SoldierBase> ();
				if (soldierBase != null && col.gameObject.GetComponent<IEffect>() != null) {
					if (soldier.isEnemy == true) {
						if (col.gameObject.CompareTag ("Soldier")) {
							col.gameObject.GetComponent<IHealth> ().ApplyDamage ((int)soldier.selfID, (Random.Range (soldier.atkMin, soldier.atkMax)/5));
						}
					} else {
						if (col.gameObject.CompareTag ("Monster")) {
							col.gameObject.GetComponent<IHealth> ().ApplyDamage ((int)soldier.selfID, (Random.Range (soldier.atkMin, soldier.atkMax)/5));
						}
					}
				}
			} else {
				// Outside PVP towers are left out: only Monster-tagged objects with IEffect and a
				// non-tower MonsterBase take damage.
				MonsterBase monsterBase = col.gameObject.GetComponent<MonsterBase> ();
				if (col.gameObject.CompareTag ("Monster") && col.gameObject.GetComponent<IEffect>() != null && monsterBase != null && !monsterBase.isTower) {
					col.gameObject.GetComponent<IHealth> ().ApplyDamage ((int)soldier.selfID, (Random.Range (soldier.atkMin, soldier.atkMax)/5));
				}
			}
		}
	}
}
