/*
 * Gives a monster a ranged attack and a melee attack. Start fills a pool of ten arrows under the
 * monster's parent. Attack1 takes an arrow from that pool, arms it and launches it on a curve at
 * the victim. Attack2 applies damage directly.
 */
using UnityEngine;

public class Attack11004 : MonsterAttackBase {
    public GameObject arrow;

    public override void Start ()
    {
        // This pool uses the same arrow prefab that Attack1 later passes to ReuseObject.
        PoolManager.instance.CreatePool (arrow, 10, monster.selfTransform.parent);
    }

	public override void Attack1 ()
	{
		if(monster.target != null) {
			if(monster.soldierBase!=null || monster.monsterBase != null) {
                GameObject bulletObj = PoolManager.instance.ReuseObject (arrow, monster.centerPoint, Quaternion.identity);
                BulletBase bullet = bulletObj.GetComponent<BulletBase>();
                // The damage roll and the hypnosis flag are set on the arrow at launch, so the
                // arrow carries the values from this moment.
                bullet.damage = Random.Range(monster.atkMin, monster.atkMax);
                bullet.isHypnotize = monster.isHypnotize;
                // The aim follows the melee rule: the soldier unless hypnotized, otherwise
                // monsterBase.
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
