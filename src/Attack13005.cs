/*
 * Melee monster with a spread hit, a single hit and a three-ray skill. Attack1 passes rolled
 * damage with 0.2 to ApplyDamageToNeighbourOject, and Attack2 applies it to one victim. Both pick
 * the soldier when not hypnotized and the monster target otherwise.
 */
using UnityEngine;

public class Attack13005 : MonsterAttackBase
{
    #region ATTACK
    public override void Attack1()
    {
        if (this.monster.target != null)
        {
            if (this.monster.soldierBase != null || this.monster.monsterBase != null)
            {
                float damage = Random.Range(this.monster.atkMin, this.monster.atkMax);

                if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                    this.monster.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.2f);
                else
                if (this.monster.monsterBase != null)
                    this.monster.monsterBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.2f);
            }
        }
    }

    public override void Attack2()
    {
        if (this.monster.target != null)
        {
            if (this.monster.soldierBase != null || this.monster.monsterBase != null)
            {
                float damage = Random.Range(this.monster.atkMin, this.monster.atkMax);

                if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                    this.monster.soldierBase.iHealth.ApplyDamage(damage);
                else
                if (this.monster.monsterBase != null)
                    this.monster.monsterBase.iHealth.ApplyDamage(damage);
            }
        }
    }
    #endregion

    #region SKILL
    public override void Skill1()
    {
        // The skill runs only when a soldier is present; the hypnotized flag is not checked.
        if (this.monster.target != null && this.monster.soldierBase != null)
        {
            Vector2 dir = monster.isFacing == false ? Vector2.right : -Vector2.right;

            // i takes -2, -1 and 0, so the rays start 1 and 0.5 below the center and at the center
            // itself, each reaching 3 units.
            for (int i = -2; i < 1; i++)
            {
                RaycastHit2D[] hits = Physics2D.RaycastAll(new Vector2(this.monster.centerPoint.x, this.monster.centerPoint.y + i/2f), dir, 3, (int)this.monster.targetLayerMask);

                foreach (RaycastHit2D hit in hits)
                {
                    // Every collider a ray hits on targetLayerMask takes flat atk with no tag
                    // check, once for each ray that crosses it.
                    hit.collider.gameObject.GetComponent<IHealth>().ApplyDamage(this.monster.atk);
                }
            }
        }
    }
    #endregion
}
