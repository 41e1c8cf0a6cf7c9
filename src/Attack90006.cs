/*
 * Implements a hero with melee basic attacks and four summoning skills. The basic attacks play
 * their sound and deal damage only when the target checks pass, while each skill spawns a
 * configured object. Skill1, Skill2 and Skill4 take theirs from pools built in Start, and Skill3
 * uses a fresh Instantiate on each cast. Outside PvP, Skill2, Skill3 and Skill4 leave the spawned
 * object's layer mask as the prefab has it.
 */
using UnityEngine;

public class Attack90006 : PlayerAttackBase
{
    public GameObject skill1Prefab;
    public GameObject skill2Prefab;
    public GameObject skill3Prefab;
    public GameObject skill4Prefab;

    public override void Start()
    {
        base.Start();
        PoolManager.instance.CreatePool(skill1Prefab, 3);
        // Skill2 reuses skill3Prefab from its pool, and Skill3 instantiates skill2Prefab.
        PoolManager.instance.CreatePool(skill3Prefab, 6);
        PoolManager.instance.CreatePool(skill4Prefab, 3);
    }
    public override void Attack1()
    {
        if (GameStatic.isPVPMode)
        {
            // Sound and damage both sit inside the check, so a miss makes no sound.
            if (player.target != null && player._soldierBase != null && player.RaycastChecking())
            {
                SoundManager.Play("90006AttackSFX");
                var damage = Random.Range(player.atkMin, player.atkMax);
                player._soldierBase.iHealth.ApplyDamage((int)player.selfID, damage);
            }
        }
        else
        {
            if (player.target != null && player.monsterBase != null && player.RaycastChecking())
            {
                SoundManager.Play("90006AttackSFX");
                var damage = Random.Range(player.atkMin, player.atkMax);
                player.monsterBase.iHealth.ApplyDamage((int)player.selfID, damage);
            }
        }
    }

    public override void Attack2()
    {
        if (GameStatic.isPVPMode)
        {
            if (player.target != null && player._soldierBase != null && player.RaycastChecking())
            {
                SoundManager.Play("90006AttackSFX");
                var damage = Random.Range(player.atkMin, player.atkMax);
                // Same as Attack1, but the damage goes through ApplyDamageToNeighbourOject with
                // 0.1f.
                player._soldierBase.iHealth.ApplyDamageToNeighbourOject((int)player.selfID, damage, 0.1f);
            }
        }
        else
        {
            if (player.target != null && player.monsterBase != null && player.RaycastChecking())
            {
                SoundManager.Play("90006AttackSFX");
                var damage = Random.Range(player.atkMin, player.atkMax);
                player.monsterBase.iHealth.ApplyDamageToNeighbourOject((int)player.selfID, damage, 0.1f);
            }
        }
    }

    public override void Skill1()
    {
        SoundManager.Play("90006Skill1SFX");
        // TransformPoint places the effect 0.25 up in the player's local space, so the offset
        // follows the player's scale and rotation; damage is a tenth of atk, so 100 gives 10.
        var skill1 = PoolManager.instance.ReuseObject(skill1Prefab, player.selfTransform.TransformPoint(0, .25f, 0), Quaternion.identity);
        skill1.GetComponent<Skill1__90006>().damage = player.atk * 0.1f;
        skill1.GetComponent<Skill1__90006>()._player = player;
    }

    public override void Skill2()
    {
        SoundManager.Play("90006Skill2SFX");
        for (int i = 0; i < 6; i++)
        {
            // Six objects land at random points within 0.75 of this component's transform, each
            // dealing 1.5 times atk.
            var pos = (Vector3)((Vector2)transform.position + Random.insideUnitCircle * 0.75f);
            var skill2 = PoolManager.instance.ReuseObject(skill3Prefab, pos, Quaternion.identity);
            var skill2Controller = skill2.GetComponent<Skill3__90006>();
            if(GameStatic.isPVPMode)
            {
                skill2Controller.targetLayerMask = player.targetLayerMask;
            }
            skill2Controller._player = player;
            skill2Controller.id = (int)player.selfID;
            skill2Controller.damage = player.atk * 1.5f;
        }
    }

    public override void Skill3()
    {
        // Not pooled: every cast creates a new object, which is given this GameObject, the current
        // target and 1.2 times atk.
        var skill3 = Instantiate(skill2Prefab, player.selfTransform.position, Quaternion.identity);
        if (GameStatic.isPVPMode)
        {
            skill3.GetComponent<Controller__90006_2>().targetLayerMask = player.targetLayerMask;
        }
        skill3.GetComponent<Controller__90006_2>().Initialize(gameObject, player.target, player.atk * 1.2f);
    }

    public override void Skill4()
    {
        SoundManager.Play("90006Skill4SFX");
        // The 0.25 x offset ignores facing; in PvP the summon also joins player.summoners.
        var pos = player.selfTransform.position + new Vector3(0.25f, 0, 0);
        var skill4 = PoolManager.instance.ReuseObject(skill4Prefab, pos, Quaternion.identity);
        if (GameStatic.isPVPMode)
        {
            skill4.GetComponent<Controller91006>().targetLayerMask = player.targetLayerMask;
            player.summoners.Add(skill4);
        }
    }
}
