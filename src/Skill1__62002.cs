/*
 * A pooled effect that, on reuse, deactivates after 10 seconds, then restores its remembered
 * parent and resets its scale.
 */
using UnityEngine;

public class Skill1__62002 : MonoBehaviour, IReusable {
	
	Transform rootParent;

	void Start () {
		
	}
	public void OnObjectReuse () {
		rootParent = transform.parent;
		Invoke ("Destroy", 10);
	}

	public void Destroy () {
		gameObject.SetActive (false);
		transform.parent = rootParent;
		transform.localScale = Vector3.one;
	}
}
