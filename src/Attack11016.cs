/*
 * Gives a monster a melee strike that, when isSpecialAtk is set, lays an egg instead of dealing
 * damage, using a pool of five created in Start.
 */
using UnityEngine;

public class Attack11016 : MonsterAttackBase
{
	public GameObject eggPrefab;

	public override void Start()
	{
		PoolManager.instance.CreatePool(eggPrefab, 5, monster.selfTransform.parent);
	}

	public override void Attack1()
	{
		if (!(monster.target != null) || (!(monster.soldierBase != null) && !(monster.monsterBase != null)))
		{
			return;
		}
		if (!monster.isSpecialAtk)
		{
			float damage = Random.Range(monster.atkMin, monster.atkMax);
			if (!monster.isHypnotize && monster.soldierBase != null)
			{
				monster.soldierBase.iHealth.ApplyDamage(damage);
			}
			else if (monster.monsterBase != null)
			{
				monster.monsterBase.iHealth.ApplyDamage(damage);
			}
			return;
		}
		// One random point within one unit is tried; if the map rejects it, no egg is laid this
		// time.
		Vector3 pos = monster.selfTransform.position + (Vector3)Random.insideUnitCircle;
		if (monster.navAgent.map.PointIsValid(pos))
		{
			GameManager.Instance.PoolSpawnMonster(eggPrefab, pos, Quaternion.identity);
		}
	}
}
