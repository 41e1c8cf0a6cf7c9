using UnityEngine;

/// <summary>
/// Attack behaviour with a plain strike and a skill that raises five zombies.
/// </summary>
public class Attack11019 : MonsterAttackBase
{
	public GameObject zombiePrefab;

	public override void Start()
	{
		PoolManager.instance.CreatePool(zombiePrefab, 10, monster.selfTransform.parent);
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
	/// Five zombies are spawned, each at its own valid point found within ten tries within one unit
	/// of the creature; a zombie with no valid point found is not spawned.
	/// </summary>
	public override void Skill1()
	{
		for (int i = 0; i < 5; i++)
		{
			for (int tries = 0; tries < 10; tries++)
			{
				// Here base.transform is used rather than monster.selfTransform as the centre.
				Vector3 pos = base.transform.position + (Vector3)Random.insideUnitCircle;
				if (monster.navAgent.map.PointIsValid(pos))
				{
					GameManager.Instance.PoolSpawnMonster(zombiePrefab, pos, Quaternion.identity);
					break;
				}
			}
		}
	}
}
