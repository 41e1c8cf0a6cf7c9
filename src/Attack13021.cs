using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Gives a monster the same layout: Attack1 a 0.1 neighbour hit, Attack2 a stronger neighbour hit
/// with 0.2, and MakeDamageDead a delayed blast that slows and damages soldiers within radius 1 of
/// the monster's centre.
/// </summary>
public class Attack13021 : MonsterAttackBase
{
    public override void Attack1()
    {
        if (monster.target != null)
        {
            if (monster.soldierBase != null || monster.monsterBase != null)
            {
                // Damage is drawn between atkMin and atkMax and goes to the soldier or, when
                // hypnotized, to the monster target.
                var damage = UnityEngine.Random.Range(monster.atkMin, monster.atkMax);
                if (!monster.isHypnotize && monster.soldierBase != null)
                {
                    monster.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.1f);
                }
                else if (monster.monsterBase != null)
                {
                    monster.monsterBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.1f);
                }
            }
        }
    }

    public override void Attack2()
    {
        if (monster.target != null)
        {
            if (monster.soldierBase != null || monster.monsterBase != null)
            {
                var damage = UnityEngine.Random.Range(monster.atkMin, monster.atkMax);
                if (!monster.isHypnotize && monster.soldierBase != null)
                {
                    // Damage is raised by half before the neighbour hit, so 10 becomes 15.
                    monster.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage * 1.5f, 0.2f);
                }
                else if (monster.monsterBase != null)
                {
                    monster.monsterBase.iHealth.ApplyDamageToNeighbourOject(damage * 1.5f, 0.2f);
                }
            }
        }
    }

    public void MakeDamageDead()
    {
        // Invoke finds MakeSlowAndDamage by its name string after 0.3 seconds, so renaming that
        // method breaks this call without any compile error.
        Invoke("MakeSlowAndDamage", 0.3f);
    }

    private void MakeSlowAndDamage()
    {
        var colliders = Physics2D.OverlapCircleAll(monster.centerPoint, 1f, (int)monster.targetLayerMask);
        // A single damage roll is shared by all soldiers caught in the blast.
        var damage = UnityEngine.Random.Range(monster.atkMin, monster.atkMax);
        foreach (var col in colliders)
        {
            // Only objects tagged Soldier are affected, and each gets the slow and the damage only
            // if it has the matching component.
            if (col.gameObject.CompareTag("Soldier"))
            {
                if (col.gameObject.GetComponent<IEffect>() != null)
                {
                    col.GetComponent<IEffect>().Slow();
                }

                if (col.gameObject.GetComponent<IHealth>() != null)
                {
                    col.gameObject.GetComponent<IHealth>().ApplyDamage(damage);
                }
            }
        }
    }
}
