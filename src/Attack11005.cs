/*
 * Pairs a curved arrow shot with a plain melee hit. Start pools ten arrows under the monster's
 * parent. Attack1 reuses one from that pool, gives it a fresh damage roll and the hypnosis flag,
 * and launches it. Attack2 hurts the chosen victim directly.
 */
using UnityEngine;

public class Attack11005 : MonsterAttackBase {
    public GameObject arrow;

    public override void Start ()
    {
        PoolManager.instance.CreatePool (arrow, 10, monster.selfTransform.parent);
    }

	public override void Attack1 ()
	{
		if(monster.target != null) {
			if(monster.soldierBase!=null || monster.monsterBase != null) {
                GameObject bulletObj = PoolManager.instance.ReuseObject (arrow, monster.centerPoint, Quaternion.identity);
                BulletBase bullet = bulletObj.GetComponent<BulletBase>();
                // The roll is made when the arrow leaves, not when it lands.
                bullet.damage = Random.Range(monster.atkMin, monster.atkMax);
                bullet.isHypnotize = monster.isHypnotize;
                // The arrow targets the soldier's centerPoint unless the monster is hypnotized,
                // and monsterBase's centerPoint otherwise.
                if(!monster.isHypnotize && monster.soldierBase != null) {
					bullet.CurveLaunch(monster.centerPoint, monster.soldierBase.centerPoint, 2.5f, 5.0f, null);
				}
				else if(monster.monsterBase != null) {
					bullet.CurveLaunch(monster.centerPoint, monster.monsterBase.centerPoint, 2.5f, 5.0f, null);
				}
			}
		}
	}

	public override void Attack2 ()
	{
		if(monster.target != null) {
			if(monster.soldierBase!=null || monster.monsterBase != null) {
				float damage = Random.Range(monster.atkMin, monster.atkMax);
				if(!monster.isHypnotize && monster.soldierBase != null) {
					monster.soldierBase.iHealth.ApplyDamage(damage);
				}
				else if(monster.monsterBase != null) {
					monster.monsterBase.iHealth.ApplyDamage(damage);
				}
			}
		}
	}
}
