/*
 * OnBornComplete fires the owning soldier's animator "born" trigger and does nothing else.
 */
using UnityEngine;

public class Controller62008 : SoldierAttackBase {
	public void OnBornComplete () {
		soldier.animator.SetTrigger ("born");
	}
}
