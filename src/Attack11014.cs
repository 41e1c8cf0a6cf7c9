/*
 * Gives a ranged monster a pooled bullet attack and a slowing water skill, with both pools of ten
 * filled in Start under the monster's parent.
 */
using UnityEngine;

public class Attack11014 : MonsterAttackBase
{
	public GameObject bulletPrefab;

	public Transform bullPosition;

	public GameObject waterPrefab;

	public override void Start()
	{
		PoolManager.instance.CreatePool(bulletPrefab, 10, monster.selfTransform.parent);
		PoolManager.instance.CreatePool(waterPrefab, 10, monster.selfTransform.parent);
	}

	public override void Attack1()
	{
		if (!(monster.target != null) || (!(monster.soldierBase != null) && !(monster.monsterBase != null)))
		{
			return;
		}
		GameObject bulletObj = PoolManager.instance.ReuseObject(bulletPrefab, bullPosition.position, Quaternion.identity);
		// Damage is fixed on the bullet when it is fired, and it is tagged for Soldier targets, or
		// Monster targets while hypnotized, before launching at the target's current position.
		bulletObj.GetComponent<BulletLauncher>().atkDamage = Random.Range(monster.atkMin, monster.atkMax);
		if (!monster.isHypnotize)
		{
			bulletObj.GetComponent<BulletLauncher>().targetTag = "Soldier";
		}
		else
		{
			bulletObj.GetComponent<BulletLauncher>().targetTag = "Monster";
		}
		bulletObj.GetComponent<BulletLauncher>().LinearLaunch(monster.target.transform.position);
	}

	public override void Skill1()
	{
		// Works only on a non-tower soldier target while not hypnotized; in every other case the
		// skill does nothing.
		if (monster.target != null && monster.soldierBase != null && !monster.soldierBase.isTower && !monster.isHypnotize)
		{
			monster.soldierBase.iEffect.Slow();
			PoolManager.instance.ReuseObject(waterPrefab, monster.target.transform.position, Quaternion.identity);
			float damage = Random.Range(monster.atkMin, monster.atkMax);
			monster.soldierBase.iHealth.ApplyDamage(damage);
		}
	}
}
