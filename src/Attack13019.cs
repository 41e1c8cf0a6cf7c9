/*
 * Gives a melee monster two attacks that differ in damage, plus a delayed blast that slows and
 * hurts soldiers around it. Attack1 uses the 0.1 neighbour hit and Attack2 a single hit at 1.2
 * times the damage. MakeDamageDead schedules MakeSlowAndDamage 0.3 seconds later.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Attack13019 : MonsterAttackBase
{
    public override void Attack1()
    {
        if (monster.target != null)
        {
            if (monster.soldierBase != null || monster.monsterBase != null)
            {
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
                    // Damage is raised by a fifth, so 10 becomes 12.
                    monster.soldierBase.iHealth.ApplyDamage(damage * 1.2f);
                }
                else if (monster.monsterBase != null)
                {
                    monster.monsterBase.iHealth.ApplyDamage(damage * 1.2f);
                }
            }
        }
    }

    public void MakeDamageDead()
    {
        // Invoke finds the method by its name string, so renaming MakeSlowAndDamage breaks this
        // call without any compile error.
        Invoke("MakeSlowAndDamage", 0.3f);
    }

    private void MakeSlowAndDamage()
    {
        // The blast covers radius 1 around the monster's centre, on the target layers only.
        var colliders = Physics2D.OverlapCircleAll(monster.centerPoint, 1f, (int)monster.targetLayerMask);
        // One damage roll is shared by every soldier hit; there is no roll per soldier.
        var damage = UnityEngine.Random.Range(monster.atkMin, monster.atkMax);
        foreach (var col in colliders)
        {
            // Only tagged soldiers are affected, and each gets the slow and the damage separately,
            // only if it has the matching component.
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
