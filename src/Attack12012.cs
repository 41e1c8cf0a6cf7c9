/*
 * Monster that lobs pooled bullets on a curved path and has an area skill against nearby soldiers.
 * Start pools ten bullets under the monster's parent and has to run before Attack1. Each bullet's
 * callback calls GameManager.addExplosive at the position it receives.
 */
using UnityEngine;

public class Attack12012 : MonsterAttackBase
{
    public GameObject bullet;
    public Transform atk1Pos;

    public override void Start()
    {
        PoolManager.instance.CreatePool(this.bullet, 10, this.monster.selfTransform.parent);
    }

    public override void Attack1()
    {
        if (this.monster.target != null)
        {
            if (this.monster.soldierBase != null || this.monster.monsterBase != null)
            {
                // The distance is scaled by 0.85 before the range test, so a target slightly
                // beyond atkRange still gets shot. With atkRange 4, a distance of 4.5 gives 3.825
                // and fires, while a distance of 5 gives 4.25 and does not.
                if (MathUtils.GetDistanceX(this.monster.selfTransform.position, this.monster.target.transform.position) * 0.85f < this.monster.atkRange)
                {
                    GameObject bulletObj = PoolManager.instance.ReuseObject(this.bullet, this.monster.centerPoint, Quaternion.identity);
                    BulletBase bullet = bulletObj.GetComponent<BulletBase>();
                    bullet.damage = Random.Range(this.monster.atkMin, this.monster.atkMax);
                    bullet.isHypnotize = this.monster.isHypnotize;

                    if (!this.monster.isHypnotize && this.monster.soldierBase != null)
                        bullet.CurveLaunch(this.monster.centerPoint, this.monster.soldierBase.centerPoint, 2.5f, 5.0f, (pos) =>
                        {
                            GameManager.Instance.addExplosive(pos);
                        });
                    else
                    if (this.monster.monsterBase != null)
                        bullet.CurveLaunch(this.monster.centerPoint, this.monster.monsterBase.centerPoint, 2.5f, 5.0f, (pos) =>
                        {
                            GameManager.Instance.addExplosive(pos);
                        });
                }
            }
        }
    }

    #region SKILL
    public override void Skill1()
    {
        // Skill1 ignores the hypnotized flag. It looks for Soldier-tagged colliders within 1.2 of
        // the center on targetLayerMask, and each one with an IHealth takes five times atk.
        Collider2D[] colliders = Physics2D.OverlapCircleAll(this.monster.centerPoint, 1.2f, (int)this.monster.targetLayerMask);

        foreach (Collider2D col in colliders)
        {
            if (col.gameObject.CompareTag("Soldier") && col.gameObject.GetComponent<IHealth>() != null)
            {
                col.gameObject.GetComponent<IHealth>().ApplyDamage(this.monster.atk * 5);
            }
        }
    }
    #endregion
}
