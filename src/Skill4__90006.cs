/*
 * A pooled effect that deactivates itself 0.6 seconds after each reuse.
 */
using UnityEngine;

public class Skill4__90006 : MonoBehaviour, IReusable {

    Transform rootParent;

    public void Destroy () {
        gameObject.SetActive (false);
    }

    public void OnObjectReuse () {
        Invoke ("Destroy", 0.6f);
    }
}
