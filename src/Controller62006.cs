/*
 * BornComplete fires the animator's "born" trigger on the owning soldier.
 */
using UnityEngine;
public class Controller62006 : SoldierAttackBase {
	public void BornComplete () {
		soldier.animator.SetTrigger ("born");
	}
}
