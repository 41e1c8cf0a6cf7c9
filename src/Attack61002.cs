/*
 * Gives a soldier type an area basic attack, a single-target second attack and a self-shield
 * skill. Damage goes to monsterBase in PVE and to _soldierBase in PVP. SoldierHealth triggers
 * Skill1 once, the first time this soldier drops below 40 percent health.
 */
using UnityEngine;

public class Attack61002 : SoldierAttackBase
{
    public GameObject Effect1;
    public override void Start()
    {
        // Five shield effects are pooled for Skill1.
        PoolManager.instance.CreatePool(Effect1, 5, soldier.selfTransform.parent);
    }
    public override void Attack1()
    {
           
        // The damage is rolled before the mode and target checks, so a roll is drawn even when no
        // hit follows.
        var damage = (Random.Range(soldier.atkMin, soldier.atkMax));
        if (soldier.monsterBase != null && !GameStatic.isPVPMode)
        {
            soldier.monsterBase.iHealth.ApplyDamageToNeighbourOject((int)soldier.selfID, damage, 0.2f);
        }
        else if (soldier._soldierBase != null && GameStatic.isPVPMode)
        {

            soldier._soldierBase.iHealth.ApplyDamageToNeighbourOject((int)soldier.selfID, damage, 0.2f);
        }

        

    }
    public override void Attack2()
    {
        if (soldier.monsterBase != null && !GameStatic.isPVPMode)
        {
            var damage = (Random.Range(soldier.atkMin, soldier.atkMax));
            soldier.monsterBase.iHealth.ApplyDamage((int)soldier.selfID, damage);
        }
        else if (soldier._soldierBase != null && GameStatic.isPVPMode)
        {
            var damage = (Random.Range(soldier.atkMin, soldier.atkMax));
            soldier._soldierBase.iHealth.ApplyDamage((int)soldier.selfID, damage);

        }
    }
    public override void Skill1()
    {
        var effectSkill1 = PoolManager.instance.ReuseObject(Effect1, soldier.selfTransform.position, Quaternion.identity);
        // Parenting the effect to the soldier makes it follow the soldier while the immortality
        // lasts.
        effectSkill1.transform.parent = soldier.selfTransform;
        // Five seconds of Immortal. While soldier.isImmortal is set, SoldierHealth ignores all
        // damage.
        soldier.iEffect.Immortal(5.00f);
    }
}
