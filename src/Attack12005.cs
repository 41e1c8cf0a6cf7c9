/*
 * Gives a monster a pooled hammer throw that heals it by half the rolled damage when the target is
 * not a tower.
 */
using UnityEngine;

public class Attack12005 : MonsterAttackBase
{
	public GameObject hammer;

	public Transform atk1Pos;

	public override void Start()
	{
		PoolManager.instance.CreatePool(hammer, 10, monster.selfTransform.parent);
	}

	public override void Attack1()
	{
		if (!(monster.target != null) || (!(monster.soldierBase != null) && !(monster.monsterBase != null)))
		{
			return;
		}
		int damage = Random.Range(monster.atkMin, monster.atkMax);
		if ((monster.soldierBase != null && !monster.soldierBase.isTower) || (monster.monsterBase != null && !monster.monsterBase.isTower))
		{
			// Integer division halves the roll rounding down, so a roll of 15 heals 7 while the
			// hammer still carries 15.
			GameManager.Instance.CreateTextHP(monster.centerPoint, damage / 2);
			monster.iHealth.AdditionHealth(damage / 2);
		}
		GameObject bulletObj = PoolManager.instance.ReuseObject(hammer, atk1Pos.position, Quaternion.identity);
		BulletBase bullet = bulletObj.GetComponent<BulletBase>();
		bullet.damage = damage;
		bullet.isHypnotize = monster.isHypnotize;
		// The hammer flies from the monster's centre to the soldier's centre, or to the monster
		// target's while hypnotized, with 2.5 and 6 passed to CurveLaunch.
		if (!monster.isHypnotize && monster.soldierBase != null)
		{
			bullet.CurveLaunch(monster.centerPoint, monster.soldierBase.centerPoint, 2.5f, 6f);
		}
		else if (monster.monsterBase != null)
		{
			bullet.CurveLaunch(monster.centerPoint, monster.monsterBase.centerPoint, 2.5f, 6f);
		}
	}
}
