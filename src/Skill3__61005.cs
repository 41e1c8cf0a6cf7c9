/*
 * A reusable effect whose Destroy only deactivates it; reuse resets nothing.
 */
using UnityEngine;
public class Skill3__61005 : MonoBehaviour, IReusable {
	public void Destroy () {
		gameObject.SetActive (false);
	}

	public void OnObjectReuse () {
	}
}
