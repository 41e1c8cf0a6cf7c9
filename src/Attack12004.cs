/*
 * Gives a life-stealing spear thrower: Attack1 throws a pooled spear and heals the monster by the
 * thrown damage, while Attack2 strikes directly and heals by the same amount.
 */
using UnityEngine;

public class Attack12004 : MonsterAttackBase
{
	public GameObject spear;

	public Transform atk1Pos;

	public GameObject hpEffect;

	public override void Start()
	{
		PoolManager.instance.CreatePool(spear, 10, monster.selfTransform.parent);
		// The hpEffect copy is parented to the monster at its local origin and scaled to
		// useableHeight in x and y.
		GameObject effect = Object.Instantiate(hpEffect);
		effect.transform.parent = monster.selfTransform;
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localScale = new Vector3(monster.useableHeight, monster.useableHeight, 1f);
	}

	public override void Attack1()
	{
		// The throw happens only if 85% of the horizontal distance is under atkRange: a distance
		// of 4 gives 3.4, which passes with atkRange 4.
		if (!(monster.target != null) || (!(monster.soldierBase != null) && !(monster.monsterBase != null)) || !(MathUtils.GetDistanceX(monster.selfTransform.position, monster.target.transform.position) * 0.85f < monster.atkRange))
		{
			return;
		}
		int damage = Random.Range(monster.atkMin, monster.atkMax);
		// Healing and its number pop-up apply only against a non-tower target, but the spear is
		// thrown either way.
		if ((monster.soldierBase != null && !monster.soldierBase.isTower) || (monster.monsterBase != null && !monster.monsterBase.isTower))
		{
			GameManager.Instance.CreateTextHP(monster.centerPoint, damage);
			monster.iHealth.AdditionHealth(damage);
		}
		GameObject bulletObj = PoolManager.instance.ReuseObject(spear, atk1Pos.position, Quaternion.identity);
		BulletBase bullet = bulletObj.GetComponent<BulletBase>();
		bullet.damage = damage;
		bullet.isHypnotize = monster.isHypnotize;
		if (!monster.isHypnotize && monster.soldierBase != null)
		{
			bullet.CurveLaunch(monster.centerPoint, monster.soldierBase.centerPoint, 2.5f, 5f);
		}
		else if (monster.monsterBase != null)
		{
			bullet.CurveLaunch(monster.centerPoint, monster.monsterBase.centerPoint, 2.5f, 5f);
		}
	}

	public override void Attack2()
	{
		if (!(monster.target != null) || (!(monster.soldierBase != null) && !(monster.monsterBase != null)))
		{
			return;
		}
		int damage = Random.Range(monster.atkMin, monster.atkMax);
		GameManager.Instance.CreateTextHP(monster.centerPoint, damage);
		// Unlike Attack1, this heal has no tower check and happens before the damage is applied.
		monster.iHealth.AdditionHealth(damage);
		if (!monster.isHypnotize && monster.soldierBase != null)
		{
			monster.soldierBase.iHealth.ApplyDamage(damage);
		}
		else if (monster.monsterBase != null)
		{
			monster.monsterBase.iHealth.ApplyDamage(damage);
		}
	}
}
