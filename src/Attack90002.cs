/*
 * Runs a bow hero's attacks and skills. Attack1 fires one curved arrow from posAtk1, and Skill1
 * fires up to seven at enemies in range; both set each arrow's target tag and layer mask by the
 * hero's side. Attack2 hits the target directly, choosing the soldier branch only in PVP mode.
 * Skill2 doubles movement and animation speed for 8 seconds, Skill3 places a mirrored effect on
 * the target, and Skill4 spawns up to two effects on a vertical line and moves the hero left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Attack90002 : PlayerAttackBase {

    [SerializeField]
    GameObject arrowAtk1;
    [SerializeField]
    Transform posAtk1;
    [SerializeField]
    GameObject arrowSkill1;
    [SerializeField]
    Transform posSkill1;

    [SerializeField]
    GameObject skill2Prefab;
    [SerializeField]
    GameObject skill3Prefab;
    [SerializeField]
    GameObject skill4Prefab;

    public override void Start () {
        PoolManager.instance.CreatePool (arrowAtk1, 10);
        PoolManager.instance.CreatePool (arrowSkill1, 20);
        PoolManager.instance.CreatePool (skill2Prefab, 3, player.selfTransform);
        PoolManager.instance.CreatePool (skill3Prefab, 3);
        PoolManager.instance.CreatePool (skill4Prefab, 5);
    }

    public override void Attack1 () {
        if (player.target != null && player.RaycastChecking()) {
            GameObject go = PoolManager.instance.ReuseObject (arrowAtk1, posAtk1.position, Quaternion.identity);
            BulletBase bull = go.GetComponent<BulletBase> ();
            // An enemy-side hero's arrows look for "Soldier" and the player's look for "Monster".
            bull.GetComponent<Arrow__90002>().targetTag = player.isEnemy ? "Soldier" : "Monster";
            // The arrow takes the hero's own layerMask, and targetTag narrows which hits count.
            bull.GetComponent<Arrow__90002>()._layerMask = player.layerMask;
            bull.id = (int) player.selfID;
            // Basic arrows roll damage between atkMin and atkMax, while Skill1 arrows use flat
            // atk.
            bull.damage = Random.Range(player.atkMin, player.atkMax);
            bull.CurveLaunchObject (posAtk1.position, player.target, 2.5f);
            SoundManager.Play("ArrowAttackSFX");
        }
    }

    public override void Attack2(){
        // Unlike Attack90001, arena mode falls into the monster branch here, because only
        // isPVPMode is tested.
        if(GameStatic.isPVPMode){
            if((player.target != null) && player._soldierBase != null && player.RaycastChecking()){
                float damage = Random.Range (player.atkMin, player.atkMax);
                player._soldierBase.iHealth.ApplyDamageToNeighbourOject ((int)player.selfID, damage, 0.1f);
            }
        }
        else{
            if(player.target != null && player.monsterBase != null && player.RaycastChecking()){
                float damage = Random.Range (player.atkMin, player.atkMax);
                player.monsterBase.iHealth.ApplyDamageToNeighbourOject ((int)player.selfID, damage, 0.1f);
            }
        }
    }

    public override void Skill1 () {
        SoundManager.Play ("90002Skill1SFX");
        // Colliders on targetLayerMask within atkRange of centerPivot are collected, and only the
        // first seven get an arrow; with 10 hits the loop still runs 10 times but launches 7
        // arrows.
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll (player.centerPivot.position, player.atkRange, player.targetLayerMask);
        for (int i = 0; i < hitColliders.Length; ++i) {
            if (i < 7) {
                GameObject go = PoolManager.instance.ReuseObject (arrowSkill1, posSkill1.position, Quaternion.identity);
                BulletBase bull = go.GetComponent<BulletBase> ();
                bull.GetComponent<Arrow__90002>().targetTag = player.isEnemy ? "Soldier" : "Monster";
                bull.GetComponent<Arrow__90002>()._layerMask = player.layerMask;
                bull.id = (int) player.selfID;
                bull.damage = player.atk;
                bull.CurveLaunchObject (posSkill1.position, hitColliders[i].gameObject, Random.Range (1.0f, 2.0f));
            }
        }
    }

    /// <summary>
    /// Waits a random 0 to 0.25 seconds, then launches an arrow at a point within 0.15 of the
    /// target's position rather than at the target object.
    /// </summary>
    IEnumerator RainBow (GameObject target) {
        yield return new WaitForSeconds (Random.Range (0.0f, 0.25f));
        Vector3 pos = target.transform.position + (Vector3) Random.insideUnitCircle * 0.15f;
        GameObject go = PoolManager.instance.ReuseObject (arrowSkill1, posSkill1.position, Quaternion.identity);
        BulletBase bull = go.GetComponent<BulletBase> ();
        bull.GetComponent<Arrow__90002>().targetTag = player.isEnemy ? "Soldier" : "Monster";
            bull.GetComponent<Arrow__90002>()._layerMask = player.layerMask;
        // Both bounds are atkMin, so damage is atkMin × 2.5; atkMin 8 gives 20.
        bull.damage = Random.Range(player.atkMin, player.atkMin) * 2.5f;
        bull.CurveLaunch (posSkill1.position, pos, Random.Range (1.0f, 2.0f), Random.Range (9.81f, 9.81f * 2));

    }

    public override void Skill2 () {
        SoundManager.Play ("90002Skill2SFX");
        PoolManager.instance.ReuseObject (skill2Prefab, player.selfTransform.position, Quaternion.identity);
        // Every change is undone after 8 seconds by the inverse operation, so overlapping casts
        // still end at the starting values: two casts take maxSpeed from ×4 back to ×1.
        player.animator.speed *= 2;
        player.navAgent.lookAheadDistance *= 2;
        player.navAgent.maxSpeed *= 2;
        player.atkSpeed /= 2;
        StartCoroutine (CoroutineUtils.WaitSeconds (8.0f, () => {
            player.animator.speed /= 2;
            player.navAgent.lookAheadDistance /= 2;
            player.navAgent.maxSpeed /= 2;
            player.atkSpeed *= 2;
        }));
    }

    public override void Skill3 () {
        if (player.target != null) {
            SoundManager.Play ("90002Skill3SFX");
            GameObject go = PoolManager.instance.ReuseObject (skill3Prefab, player.target.transform.position, Quaternion.identity);
            BulletBaseClass bull = go.GetComponent<BulletBaseClass> ();
            // Target layer and tag are set only in PVP, by side; outside PVP the prefab's own
            // settings stay.
            if (GameStatic.isPVPMode){
                if(player.isEnemy){
                    bull.GetComponent<Skill3__90002>().targetLayerMask = 1 << LayerMask.NameToLayer("Soldier_Layer");
                    
                }
                else{
                    bull.GetComponent<Skill3__90002>().targetLayerMask = 1 << LayerMask.NameToLayer("Monster_Layer");
                }
                bull.GetComponent<Skill3__90002>().targetTag = player.isEnemy ? "Soldier" : "Monster";
            } 
            // A negative x scale mirrors the effect when isFacing is true.
            go.transform.localScale = new Vector3 ((player.isFacing ? -1 : 1), 1, 1);
            bull.id = (int) player.selfID;
            bull.damage = player.atk * 2;
        }
    }

    public override void Skill4 () {
        
        SoundManager.Play ("90002Skill4SFX");
        // j runs from -2 to 9, testing y offsets from -1.0 to 4.5 in steps of 0.5, and i counts
        // the spawns left from 2. Effects therefore appear at the first two valid points; if only
        // -0.5 and 0 are valid, those two get one each, and with no valid point nothing spawns.
        for (int i = 2, j = -2; j < 10 && i > 0; j++) {
            Vector3 pos = player.selfTransform.position + new Vector3 (0, j * 0.5f, 0);
            if (player.navAgent.map.PointIsValid (pos)) {
                GameObject go = PoolManager.instance.ReuseObject (skill4Prefab, pos, Quaternion.identity);
                // Each effect gets the hero's target mask and a reference to the hero.
                go.GetComponent<Controller__91002>().targetLayerMask = player.targetLayerMask;
                go.GetComponent<Controller__91002>()._player = player;
                i--;
            }
        }
        // The hero moves 0.5 left even when no effect was spawned.
        player.selfTransform.position -= new Vector3 (0.5f, 0, 0);
    }

}
