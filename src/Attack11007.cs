/*
 * Gives a monster a melee hit that becomes a poison burst on a special attack. The burst places a
 * pooled toxic area at the monster and poisons each matching collider within 0.5 units of the
 * monster's centerPoint.
 */
using UnityEngine;

public class Attack11007 : MonsterAttackBase {
	[SerializeField]
	private GameObject area_toxic;

    public override void Start ()
    {
        // Pools five toxic areas under the monster's parent.
        PoolManager.instance.CreatePool (area_toxic, 5, monster.selfTransform.parent);
    }

	public override void Attack1 ()
	{
		if(monster.target != null) {
			if(monster.soldierBase!=null || monster.monsterBase != null) {
				// A plain strike, or on a special attack the toxic area that poisons those near.
				if(!monster.isSpecialAtk) {
					float damage = Random.Range(monster.atkMin, monster.atkMax);
					if(!monster.isHypnotize && monster.soldierBase != null) {
						monster.soldierBase.iHealth.ApplyDamage(damage);
					}
					else if(monster.monsterBase != null) {
						monster.monsterBase.iHealth.ApplyDamage(damage);
					}
				}
				else {
                    PoolManager.instance.ReuseObject (area_toxic, monster.selfTransform.position, Quaternion.identity);
					// The circle is centred on centerPoint, while the area object is placed at the
					// transform position.
					Collider2D[] colliders = Physics2D.OverlapCircleAll(monster.centerPoint, 0.5f, monster.targetLayerMask);
					foreach(Collider2D col in colliders) {
						// Hypnotized monsters poison colliders tagged Monster, others those tagged
						// Soldier. Each collider rolls its own damage and gets a fifth of it: a
						// roll of 20 poisons for 4.
						if(col.gameObject.CompareTag(monster.isHypnotize ? "Monster" : "Soldier") && col.gameObject.GetComponent<IEffect>() != null) {
							float damage = Random.Range(monster.atkMin, monster.atkMax);
							col.gameObject.GetComponent<IEffect>().Poison(damage * 0.2f);
						}
					}
				}
			}
		}
	}
}
