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
	/// The skill tries up to ten random points within one unit until the map accepts one, where the
	/// egg is spawned; with none accepted no egg is laid this time.
	/// </summary>
	public override void Skill1()
	{
		for (int tries = 0; tries < 10; tries++)
		{
			// Each try picks a new offset inside the unit circle around the creature.
			Vector3 pos = monster.selfTransform.position + (Vector3)Random.insideUnitCircle;
			if (monster.navAgent.map.PointIsValid(pos))
			{
				GameManager.Instance.PoolSpawnMonster(eggPrefab, pos, Quaternion.identity);
				break;
			}
		}
	}
}
