/*
 * A pooled effect that, on reuse, remembers its parent, and after 3 seconds restores that parent,
 * resets its scale and deactivates.
 */
using UnityEngine;
public class Skill1__62001 : MonoBehaviour, IReusable {
	Transform rootParent;
	public void Destroy () {
		transform.parent = rootParent;
		transform.localScale = Vector3.one;
		gameObject.SetActive (false);
	}

	public void OnObjectReuse () {
		rootParent = transform.parent;
		Invoke ("Destroy", 3);
	}

	void Start () {	
	}
}
