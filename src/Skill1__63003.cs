/*
 * An effect spawned by Attack63003 that damages opposing objects entering its trigger and is
 * removed by DestroyObject. In PVP a hit deals triple an atkMin–atkMax roll, while outside PVP it
 * deals a single roll.
 */
using UnityEngine;
public class Skill1__63003 : MonoBehaviour {
	[HideInInspector]
	public SoldierController soldier;
	public void DestroyObject () {
		Destroy (this.gameObject);
	}
	void OnTriggerEnter2D(Collider2D collision) {
		if (GameStatic.isPVPMode) {
			// In PVP both branches also require a SoldierBase component, whether the tag checked
			// is Soldier, for an enemy owner, or Monster, for a friendly one.
			if (soldier.isEnemy == true) {
				if (collision.gameObject.CompareTag("Soldier") && collision.gameObject.GetComponent<IEffect> () != null) {
					SoldierBase soldierBase = collision.gameObject.GetComponent<SoldierBase> ();
					if (soldierBase != null) {
						collision.gameObject.GetComponent<IHealth> ().ApplyDamage ((int)soldier.selfID, (Random.Range (soldier.atkMin, soldier.atkMax)*3f));
					}
				}
			} else {
				if (collision.gameObject.CompareTag ("Monster") && collision.gameObject.GetComponent<IEffect> () != null)	{
					SoldierBase soldierBase = collision.gameObject.GetComponent<SoldierBase> ();
					if (soldierBase != null){					
						collision.gameObject.GetComponent<IHealth> ().ApplyDamage ((int)soldier.selfID, (Random.Range (soldier.atkMin, soldier.atkMax)*3f));
					}
				}
			}
		} else {
			if (collision.gameObject.CompareTag ("Monster") && collision.gameObject.GetComponent<IEffect> () != null)	{
				MonsterBase monsterBase = collision.gameObject.GetComponent<MonsterBase> ();
				// Outside PVP, towers are skipped.
				if (monsterBase != null && !monsterBase.isTower) {
					collision.gameObject.GetComponent<IHealth> ().ApplyDamage ((int)soldier.selfID, (Random.Range (soldier.atkMin, soldier.atkMax)));
				}
			}
		}
	}
}
