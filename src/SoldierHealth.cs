/*
 * Tracks a soldier's health. Each incoming hit is reduced by armor, subtracted from currentHp,
 * reported to the PVP controller, shown on the health bar, and ends in Dead once health is zero or
 * less. AdditionHealth heals up to the soldier's maximum and reports the heal to the PVP
 * controller as negative damage. The splash methods find colliders around this soldier's center on
 * its own layer mask and tag and hand the damage to each one's ApplyDamage. After each hit the
 * soldier survives, SetSpecialSkillSoldier fires the low-health skills of two soldier types.
 */
using UnityEngine;

public class SoldierHealth : HealthBase
{
    SoldierController soldier;
    HealthBar healthBar;
    /// <summary>
    /// Set once the 61002 shield has fired, so that shield fires only once per component.
    /// </summary>
    bool isShield;
    private void Awake()
    {
        soldier = GetComponent<SoldierController>();
        healthBar = GetComponent<HealthBar>();
        
    }

    void SetSpecialSkillSoldier()
    {
        // Nothing latches this check, so 62003 retriggers skill1 on every hit it takes while below
        // 45 percent.
        if(soldier.selfID == EnumID.SoldierID.ID_62003)
        {
            if(soldier.currentHp < soldier.hp * 0.45f)
            {
                soldier.animator.SetTrigger("skill1");
            }
        }
        else
        if(soldier.selfID == EnumID.SoldierID.ID_61002)
        {
            // Example: with hp 1000, a hit that leaves 390 is under 400, so the shield triggers;
            // later hits do not trigger it again.
            if(!isShield && soldier.currentHp < soldier.hp * 0.4f)
            {
                isShield = true;
                soldier.animator.SetTrigger("skill1");
            }
        }
    }

    public override void ApplyDamage(float damage)
    {
        // Dead or immortal soldiers ignore the hit completely: no PVP report, no blood effect and
        // no health bar change.
        if (soldier.isDead || soldier.isImmortal)
        {

            return;

        }


        // Armor scales damage by 100/(100+armor): 60 damage against 50 armor becomes 40, and zero
        // armor leaves the damage unchanged.
        var dam = damage * (100.0f / (100 + soldier.armor));

        // set actual dam
        var actualDam = soldier.currentHp - dam >= 0 ? dam : soldier.currentHp;

        // apply damage
        soldier.currentHp -= dam;

        // pvp
        if (GameStatic.isPVPMode)
        {
            // The PVP tally receives actualDam, capped at the health that was left: 40 damage on
            // 25 hp reports 25, while currentHp still drops to -15.
            if (soldier.isEnemy)
            {
                soldier._pvpController.MakeDamageEnemy(actualDam);
            }
            else { 
                soldier._pvpController.MakeDamagePlayer(actualDam);

            }

        }
        GameManager.Instance.AddBloodEffect(soldier.centerPoint);
       
        if (soldier.currentHp > 0)
        {
            healthBar.SetHealthBar(soldier.currentHp, soldier.hp);
            SetSpecialSkillSoldier();
        }
        else
        {
            soldier.Dead();
        }
    }
    public override void ApplyDamageToNeighbourOject(float damage,float radius)
    {
        // The circle is centered on this soldier, so this soldier itself is hit if its own
        // collider matches the mask and tag, along with any neighbour within the radius.
        var hitColliders = Physics2D.OverlapCircleAll(soldier.centerPoint, radius, soldier.selfLayerMask);
        foreach (var col in hitColliders)
        {
            if (col.gameObject.CompareTag(soldier.selfTag))
            {
                if (col.gameObject.GetComponent<IHealth>() != null)
                {
                    col.gameObject.GetComponent<IHealth>().ApplyDamage(damage);
                }
            }
        }

    }
    public override void AdditionHealth(int hp)
    {
        base.AdditionHealth(hp);
        // The floating number shows the full hp amount, even when the heal is capped.
        GameManager.Instance.CreateTextHP(soldier.centerPoint, hp);

        // set actual heal
        float actualHeal = soldier.currentHp + hp >= soldier.hp ? soldier.hp - soldier.currentHp : hp;

        // apply hp
        if (soldier.currentHp + hp >= soldier.hp)
        {
            // Example: with hp 100 and currentHp 90, a heal of 25 caps health at 100 and reports
            // 10 as actualHeal.
            soldier.currentHp = soldier.hp;
        }
        else
        {
            soldier.currentHp += hp;
        }
        //pvp
        if (GameStatic.isPVPMode)
        {
            if (soldier.isEnemy)
            {
                // Negative damage lowers the PVP tally by the amount actually healed.
                soldier._pvpController.MakeDamageEnemy(-actualHeal);
            }
            else
            {
                soldier._pvpController.MakeDamagePlayer(-actualHeal);

            }
        }
        // update healthbar
        healthBar.SetHealthBar(soldier.currentHp , soldier.hp );

    }

    public override void ApplyDamage(int id, float damage)
    {
        if (soldier.isDead || soldier.isImmortal)
        {

            return;

        }


        // Applies the same armor reduction, PVP report and death check as ApplyDamage(float).
        var dam = damage * (100.0f / (100 + soldier.armor));
        // set actual dam
        var actualDam = soldier.currentHp - dam >= 0 ? dam : soldier.currentHp;

        // apply damage
        soldier.currentHp -= dam;

        // pvp
        if (GameStatic.isPVPMode)
        {
            if (soldier.isEnemy)
            {
                soldier._pvpController.MakeDamageEnemy(actualDam);
            }
            else
            {
                soldier._pvpController.MakeDamagePlayer(actualDam);

            }

        }
        GameManager.Instance.AddBloodEffect(soldier.centerPoint);

        if (soldier.currentHp > 0)
        {
            healthBar.SetHealthBar(soldier.currentHp, soldier.hp);
            SetSpecialSkillSoldier();
        }
        else
        {
            soldier.Dead();
        }
    }
    public override void ApplyDamageToNeighbourOject(int id , float damage, float radius)
    {
        var hitColliders = Physics2D.OverlapCircleAll(soldier.centerPoint, radius, soldier.selfLayerMask);
        foreach (var col in hitColliders)
        {
            if (col.gameObject.CompareTag(soldier.selfTag))
            {
                if (col.gameObject.GetComponent<IHealth>() != null)
                {
                    // Passes the attacker id on to every collider that is hit.
                    col.gameObject.GetComponent<IHealth>().ApplyDamage(id , damage);
                }
            }
        }
    }
}
