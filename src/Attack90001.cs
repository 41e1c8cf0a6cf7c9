/*
 * Runs one hero's two basic attacks and four skills. Start builds the object pools and reads the
 * stun and reflect durations from the player's skill argument strings, so it must run before
 * Skill1 or Skill2 use them. Attack1 and Attack2 reach the target's health through _soldierBase in
 * PVP or arena mode and through monsterBase otherwise. The skills spawn pooled effects at the
 * target or at the hero and change player state: the reflect flag, health or defense.
 */
using UnityEngine;

public class Attack90001 : PlayerAttackBase {

    [SerializeField]
    GameObject skill1Prefab;
    [SerializeField]
    GameObject skill2Prefab;
    [SerializeField]
    GameObject skill3Prefab;
    [SerializeField]
    GameObject skill4Prefab;
    public GameObject ghostPrefab;
    /// <summary>
    /// Set by Start from skill 1's arguments and handed to each Skill1 effect; it stays 0 until
    /// Start runs.
    /// </summary>
    float timeStun = 0;
    float timeReflect = 0;

    public override void Start () {
        PoolManager.instance.CreatePool (skill1Prefab, 2);
        PoolManager.instance.CreatePool (skill2Prefab, 2, player.selfTransform);
        PoolManager.instance.CreatePool (skill3Prefab, 2);
        PoolManager.instance.CreatePool (skill4Prefab, 2, player.selfTransform);
        PoolManager.instance.CreatePool (ghostPrefab, 10);

        // Arguments are '|'-separated and field 1 holds the stun time, so "20|3" gives 3; a string
        // with fewer fields throws IndexOutOfRangeException and a non-integer field throws
        // FormatException.
        string[] skill1Args = player.skillable[0].args.Split('|');
        timeStun = int.Parse(skill1Args[1]);
        
        string[] skill2Args = player.skillable[1].args.Split('|');
        // Skill 2's reflect time is field 2, so "a|b|5" gives 5 seconds.
        timeReflect = int.Parse(skill2Args[2]);
    }

    public override void Attack1 () {
        if(GameStatic.isPVPMode || GameStatic.isArenaMode){
            if((player.target != null) && player._soldierBase != null && player.RaycastChecking()){
                // The float overload of Random.Range includes both ends, so atkMin 10 and atkMax
                // 20 gives any value from 10 to 20.
                float damage = Random.Range (player.atkMin, player.atkMax);
                if(player._soldierBase.iHealth != null)
                    player._soldierBase.iHealth.ApplyDamage ((int)player.selfID, damage);
            }
        }
        else{
            if(player.target != null && player.monsterBase != null && player.RaycastChecking()){
                float damage = Random.Range (player.atkMin, player.atkMax);
                player.monsterBase.iHealth.ApplyDamage ((int)player.selfID, damage);
            }
        }
    }

    public override void Attack2 () {
        if(GameStatic.isPVPMode || GameStatic.isArenaMode){
            if((player.target != null) && player._soldierBase != null && player.RaycastChecking()){
                float damage = Random.Range (player.atkMin, player.atkMax);
                if(player._soldierBase.iHealth != null)
                    player._soldierBase.iHealth.ApplyDamageToNeighbourOject ((int)player.selfID, damage, 0.25f);
            }
        }
        else{
            if(player.target != null && player.monsterBase != null && player.RaycastChecking()){
                float damage = Random.Range (player.atkMin, player.atkMax);
                player.monsterBase.iHealth.ApplyDamageToNeighbourOject ((int)player.selfID, damage, 0.25f);
            }
        }
    }

    public override void Skill1 () {
        // Skill1 does nothing without a target; the effect appears at the target and carries the
        // hero id, atk and stun time.
        if (player.target != null) {
            SoundManager.Play ("90001Skill1SFX");
            GameObject go = PoolManager.instance.ReuseObject (skill1Prefab, player.target.transform.position, Quaternion.identity);
            Skill1__90001 skill1Controller = go.GetComponent<Skill1__90001> ();
            skill1Controller.id = (int) player.selfID;
            skill1Controller.damage = player.atk;
            skill1Controller.timeStun = timeStun;
        }
    }

    public override void Skill2 () {
        SoundManager.Play ("90001Skill2SFX");
        PoolManager.instance.ReuseObject (skill2Prefab, player.selfTransform.position, Quaternion.identity);
        // Each cast starts its own timer, so the first timer to finish clears the flag, even if a
        // later cast is still running.
        player.isReflect = true;
        StartCoroutine (CoroutineUtils.WaitSeconds (timeReflect, () => player.isReflect = false));
    }

    public override void Skill3 () {
        SoundManager.Play ("90001Skill3SFX");
        GameObject go = PoolManager.instance.ReuseObject (skill3Prefab, player.selfTransform.position, Quaternion.identity);
        // Damage and healing both come from atkMax × 1.5; atkMax 40 gives 60 damage to the effect
        // and heals 60, rounded for the int heal.
        go.GetComponent<Skill3__90001> ()._damage = player.atkMax * 1.5f;
        player.iHealth.AdditionHealth (Mathf.RoundToInt(player.atkMax * 1.5f));

    }

    public override void Skill4 () {
        SoundManager.Play ("90001Skill4SFX");
        PoolManager.instance.ReuseObject (skill4Prefab, player.selfTransform.position, Quaternion.identity);
        player.IncreaseDefense ();
    }
}
