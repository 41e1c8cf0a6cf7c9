/*
 * Makes a temporary soldier that is killed 22 seconds after Start and has only a single-target
 * Attack1.
 */
using UnityEngine;
public class Attack61016 : SoldierAttackBase
{
    public override void Start()
    {
        // The soldier calls Dead after 22 seconds, whatever its health.
        StartCoroutine(CoroutineUtils.WaitSeconds(22.0f , ()=> 
        { 
            soldier.Dead(); 
            return; 
        }))
            ;
    }
    public override void Attack1()
    {

        if (GameStatic.isPVPMode)
        {
            if (soldier.target != null && soldier._soldierBase != null)
            {
                var damage = (Random.Range(soldier.atkMin, soldier.atkMax));
                // Uses the ApplyDamage overload that takes no attacker id.
                soldier._soldierBase.iHealth.ApplyDamage(damage);
            }
        }
        else
        {
            if (soldier.target != null && soldier.monsterBase != null)
            {
                var damage = (Random.Range(soldier.atkMin, soldier.atkMax));
                soldier.monsterBase.iHealth.ApplyDamage(damage);
            }
        }
    }

}
