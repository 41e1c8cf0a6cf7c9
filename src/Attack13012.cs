/*
 * Gives a melee monster that also strengthens nearby allies. Each frame Update scans the monster's
 * own layers within radius 2 and raises the defence of each non-tower monster it finds. The two
 * attacks are the same neighbour hit with 0.1, on a soldier or, when hypnotized, on another
 * monster.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Attack13012 : MonsterAttackBase
{

    private void Update()
    {
        // Because this runs every frame, IncreaseDef(35f, 1f) is called again on each ally for as
        // long as that ally stays within range.
        CheckAround();
    }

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
                    monster.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.1f);
                }
                else if (monster.monsterBase != null)
                {
                    monster.monsterBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.1f);
                }
            }
        }
    }

    private void CheckAround()
    {
        // The circle is centred on transform.position rather than centerPoint, and selfLayerMask
        // limits the search to colliders on the monster's own layers.
        var colliders = Physics2D.OverlapCircleAll(transform.position, 2, monster.selfLayerMask);
        foreach (var col in colliders)
        {
            // Towers on those layers are left out of the buff.
            if (col && col.GetComponent<MonsterBase>() != null && !col.GetComponent<MonsterBase>().isTower)
            {
                col.GetComponent<IEffect>().IncreaseDef(35f, 1f);
            }
        }
    }
}
