/*
 * Gives a soldier a splash Attack1 and a Skill1 that replaces it with a bear. SoldierHealth
 * triggers that skill when this soldier's health falls below 45 percent. Skill1 spawns the bear at
 * the same spot and on the same side, plays a transform effect, and then calls Dead on this
 * soldier.
 */
using UnityEngine;

public class Attack62003 : SoldierAttackBase
{
    public GameObject bearPrefab;
    public GameObject effectTranform;
    public override void Attack1()
    {
        if (soldier.target != null)
        {
            if (soldier.monsterBase != null && !GameStatic.isPVPMode || soldier._soldierBase != null && GameStatic.isPVPMode)
            {
                var damage = (Random.Range(soldier.atkMin, soldier.atkMax));
                if (!GameStatic.isPVPMode)
                {

                    // Splash radius 0.1 around the target in PVE, and the same radius in PVP
                    // below.
                    soldier.monsterBase.iHealth.ApplyDamageToNeighbourOject((int)soldier.selfID, damage, 0.1f);
                }
                else
                {
                    soldier._soldierBase.iHealth.ApplyDamageToNeighbourOject((int)soldier.selfID, damage, 0.1f);
                }

            }
        }


    }
    public override void Skill1()
    {
        var bear = GameManager.Instance.SpawnSoldier(bearPrefab, soldier.selfTransform.position , Quaternion.identity , soldier.isEnemy);
        // The transform effect is created with Instantiate, not taken from a pool.
        Instantiate(effectTranform, soldier.selfTransform.position, transform.rotation);
        bear.GetComponent<IReusable>().OnObjectReuse();
        soldier.Dead();
    }

}
