/*
 * Spawns a Skill1__63002 strike every 0.2 seconds until it is destroyed at 5 seconds, about 25
 * strikes in all. Each strike is offset up to 0.5 from the centre and given this soldier.
 */
using UnityEngine;
public class Skill1__63002_Parent : MonoBehaviour {
	public SoldierController soldier;
	public GameObject skill63002;
	void Start () {
		Destroy (this.gameObject, 5);
		InvokeRepeating ("SkillInstantiate", 0.0f, 0.2f);
	}
	void SkillInstantiate () {
		Vector2 rand = (Random.insideUnitCircle / 2);
		GameObject skill = Instantiate (skill63002, transform.position + new Vector3 (rand.x, rand.y, rand.y), transform.rotation);
		skill.GetComponent<Skill1__63002> ().soldier = soldier;
	}
}
