/*
 * DestroyEffect destroys the whole GameObject, not just this component.
 */
using UnityEngine;
public class Skill1__62003Transform : MonoBehaviour {
	void DestroyEffect () {
		Destroy (this.gameObject);
	}
}
