/*
 * Hits monsterBase in every mode for atkMin–atkMax damage, and its skill strikes every
 * Monster-tagged collider with IHealth within 0.5 of the soldier.
 */
using UnityEngine;
public class Attack63005 : SoldierAttackBase {
	#region Attack1
	public override void Attack1() {
		if (soldier.target != null && soldier.monsterBase != null) {
			float damage = (Random.Range (soldier.atkMin, soldier.atkMax));
			soldier.monsterBase.iHealth.ApplyDamage ((int)soldier.selfID, damage);
		}
	}
	#endregion
	#region Skill1
	public override void Skill1 () {
		Collider2D[] hitColliders = Physics2D.OverlapCircleAll (soldier.selfTransform.position, 0.500f, (1 << LayerMask.NameToLayer (soldier._nameLayerMask)));
		foreach (Collider2D col in hitColliders) {
			if (col.gameObject.CompareTag ("Monster") && col.gameObject.GetComponent<IHealth> () != null) {
				// Each monster gets its own roll, tripled, so a roll of 10 deals 30.
				col.gameObject.GetComponent<IHealth> ().ApplyDamage ((int)soldier.selfID, (Random.Range (soldier.atkMin, soldier.atkMax))*3);
			}
		}
	}
	#endregion
}
