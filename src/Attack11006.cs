using UnityEngine;

/// <summary>
/// Summoner with a melee strike and a skill that raises skeletons.
/// </summary>
public class Attack11006 : MonsterAttackBase {
	public GameObject skeletonPrefab;
	
    public override void Start ()
    {
        // Pools 20 skeletons, enough for four casts of five each.
        PoolManager.instance.CreatePool (skeletonPrefab, 20, monster.selfTransform.parent);
    }

	public override void Attack1 ()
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
	
	/// <summary>
	/// Spawns up to five skeletons within one unit of the monster.
	/// </summary>
	public override void Skill1 ()
	{
        int i = 0;
        // Retries until five valid points are found, for at most 50 tries; fewer spawn if the map
        // rejects the rest.
        for(int tries = 0; i < 5 && tries < 50; tries++) {
            // insideUnitCircle gives x and y only, so z comes from the monster's position.
            Vector3 pos = (Vector3)monster.selfTransform.position + (Vector3)Random.insideUnitCircle;
            if(monster.navAgent.map.PointIsValid(pos)) {
                GameManager.Instance.PoolSpawnMonster (skeletonPrefab, pos, Quaternion.identity);
                i++;
            }
        }
    }
}
