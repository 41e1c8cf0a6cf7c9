using UnityEngine;

/// <summary>
/// Attack behaviour with a plain strike and a skill that always spawns one egg nearby.
/// </summary>
public class Attack11017 : MonsterAttackBase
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
		float damage = Random.Range(monster.atkMin, monster.atkMax);
		if (!monster.isHypnotize && monster.soldierBase != null)
		{
			monster.soldierBase.iHealth.ApplyDamage(damage);
		}
		else if (monster.monsterBase != null)
		{
			monster.monsterBase.iHealth.ApplyDamage(damage);
		}
	}

	/// <summary>
	/// The skill keeps trying random points within one unit until the map accepts one, so an egg is
	/// always spawned.
	/// </summary>
	public override void Skill1()
	{
		Vector3 pos;
		while (true)
		{
			// Each try picks a new offset inside the unit circle around the creature.
			pos = monster.selfTransform.position + (Vector3)Random.insideUnitCircle;
			if (monster.navAgent.map.PointIsValid(pos))
			{
				break;
			}
		}
		GameManager.Instance.PoolSpawnMonster(eggPrefab, pos, Quaternion.identity);
	}
}
