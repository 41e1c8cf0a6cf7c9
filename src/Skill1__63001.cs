/*
 * An effect placed by Attack63001: MakeDamage deals double damage to each opposing collider with
 * IEffect within 0.7, and DestroyObject removes the effect. The soldier field must be set before
 * MakeDamage runs.
 */
using UnityEngine;
public class Skill1__63001 : MonoBehaviour {
	[HideInInspector]
	public SoldierController soldier;
	public void DestroyObject () {
		Destroy (this.gameObject);
	}
	public void MakeDamage ()	{
		Collider2D[] hitColliders = Physics2D.OverlapCircleAll (transform.position, 0.7f, 1 << LayerMask.NameToLayer(soldier._nameLayerMask));
		foreach (Collider2D col in hitColliders) {
			if (GameStatic.isPVPMode) {
				// In PVP an enemy soldier hits Soldier tags and a friendly one hits Monster tags;
				// outside PVP only Monster tags are hit, each with its own roll times 2.
				if (soldier.isEnemy == true) {
					if (col.gameObject.CompareTag ("Soldier") && col.gameObject.GetComponent<IEffect>() != null) {
						col.gameObject.GetComponent<IHealth> ().ApplyDamage ((int)soldier.selfID, (Random.Range (soldier.atkMin, soldier.atkMax)*2f));
					}
				} else {
					if (col.gameObject.CompareTag ("Monster") && col.gameObject.GetComponent<IEffect>() != null) {
						col.gameObject.GetComponent<IHealth> ().ApplyDamage ((int)soldier.selfID, (Random.Range (soldier.atkMin, soldier.atkMax)*2f));
					}
				}
			} else {
				if (col.gameObject.CompareTag ("Monster") && col.gameObject.GetComponent<IEffect>() != null) {
					col.gameObject.GetComponent<IHealth> ().ApplyDamage ((int)soldier.selfID, (Random.Range (soldier.atkMin, soldier.atkMax)*2f));
				}
			}
		}
	}
}
