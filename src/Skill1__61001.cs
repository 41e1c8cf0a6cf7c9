/*
 * A reusable effect that, when OnEventAnimation runs, pushes, slows and damages each collider with
 * IEffect within 0.1 on the owning soldier's layer. Each hit takes its own atkMin–atkMax roll.
 * Destroy only deactivates the object, and reuse resets nothing.
 */
using UnityEngine;
public class Skill1__61001 : MonoBehaviour, IReusable {
	[HideInInspector]
	public SoldierController soldier;
	public void OnEventAnimation() {
		Collider2D[] hitColliders = Physics2D.OverlapCircleAll (transform.position, 0.1f, 1 << LayerMask.NameToLayer(soldier._nameLayerMask));
		foreach (Collider2D col in hitColliders)
		{
			if (GameStatic.isPVPMode) {
				// In PVP a friendly soldier hits Monster tags and an enemy soldier hits Soldier
				// tags, and the push direction is the opposite of isFacing.
				if ((soldier.isEnemy == false && col.gameObject.CompareTag ("Monster")) || (soldier.isEnemy == true && col.gameObject.CompareTag ("Soldier"))) {
					if (col.gameObject.GetComponent<IEffect>() != null) {
						col.gameObject.GetComponent<IEffect>().PushAndSlow (!soldier.isFacing);
						col.gameObject.GetComponent<IHealth>().ApplyDamage((int)soldier.selfID, Random.Range (soldier.atkMin,soldier.atkMax));
					}
				} 
			} else {
				if (col.gameObject.CompareTag("Monster") && col.gameObject.GetComponent<IEffect>() != null) {
					col.gameObject.GetComponent<IEffect>().PushAndSlow ();
					col.gameObject.GetComponent<IHealth>().ApplyDamage((int)soldier.selfID, Random.Range (soldier.atkMin,soldier.atkMax));
				}
			}
		}
	}
	#region IReusable implementation
	public void OnObjectReuse ()
	{
	}

	public void Destroy ()
	{
		gameObject.SetActive (false);
	}
	#endregion
}
