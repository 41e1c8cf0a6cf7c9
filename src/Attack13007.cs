/*
 * Gives a boss a permanent slowing aura plus a chance-based skill on special attacks. Start caches
 * the BossController and attaches a scaled area visual. Update then slows every tagged soldier
 * within radius 2 of the boss's centre each frame, so it relies on Start having set boss first.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Attack13007 : MonsterAttackBase
{
    public GameObject area_slow;
    private BossController boss;
    public GameObject skillMeteor;

    private void Update() {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(boss.centerPoint, 2f, (int)boss.targetLayerMask);
        foreach(Collider2D col in colliders) {
            if(col.gameObject.CompareTag("Soldier") && col.gameObject.GetComponent<IEffect>() != null) {
                col.gameObject.GetComponent<IEffect>().Slow();
            }
        }
    }

    public override void Start() {
        boss = GetComponent<BossController>();
        GameObject area = Instantiate(area_slow);
        area.transform.parent = boss.selfTransform;
        area.transform.localPosition = Vector3.zero;
        // The visual is sized by useableHeight on x and y, while the slowing radius in Update
        // stays at a fixed 2 and does not follow it.
        area.transform.localScale = new Vector3(boss.useableHeight, boss.useableHeight, 1);
    }

    public override void Attack1()
    {
        if(boss.target != null && boss.soldierBase != null) {
            var damage = UnityEngine.Random.Range(boss.atkMin, boss.atkMax);
            boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.25f);
            // The skill roll comes after the normal hit, so a special attack both damages and
            // casts.
            if(boss.isSpecialAtk) {
                CallSkill();
            }
        }
    }

    public override void Attack2()
    {
        if(boss.target != null && boss.soldierBase != null) {
            var damage = UnityEngine.Random.Range(boss.atkMin, boss.atkMax);
            boss.soldierBase.iHealth.ApplyDamageToNeighbourOject(damage, 0.25f);
            if(boss.isSpecialAtk) {
                CallSkill();
            }
        }
    }

    private void CallSkill() {
        // Range(0,100) yields 0..99, so 40 of the values summon and the other 60 call a meteor.
        if(UnityEngine.Random.Range(0,100) < 40) {
            boss.gameManager.BossSpawnThreeMonster(boss.selfTransform.position);
        } else {
            CallMeteor();
        }
    }

    private void CallMeteor() {
        GameObject skillObj = Instantiate(skillMeteor, boss.target.transform.position, skillMeteor.transform.rotation);
        skillObj.GetComponent<Skill1_13007>().damage = boss.atkMax;
        skillObj.GetComponent<Skill1_13007>().targetLayerMark = boss.targetLayerMask;
        // The meteor object is destroyed 5 seconds after it spawns, whatever it has done by then.
        Destroy(skillObj, 5f);
    }
}
