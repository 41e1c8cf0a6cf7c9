/*
 * Implements a ranged hero that fights with pooled projectiles and spawned area effects. Both
 * basic attacks launch a fire bullet from a different anchor transform toward the victim for the
 * current mode, with damage rolled at launch. Skill1 and Skill2 drop effects on the target's
 * position, Skill3 raycasts in front of the player, and Skill4 sends up to three meteors to random
 * valid points ahead. Each spawned object gets the player's id and its damage before it acts, and
 * the skill damage is scaled from atkMax.
 */
using UnityEngine;

public class Attack90005 : PlayerAttackBase
{
    [SerializeField] GameObject firePrefab;
    [SerializeField] Transform atk1Pos;
    [SerializeField] Transform atk2Pos;
    [SerializeField] GameObject skill1Prefab;
    [SerializeField] GameObject skill2Prefab;
    [SerializeField] GameObject skill3Prefab;
    [SerializeField] GameObject skill4Prefab;

    public override void Start()
    {
        // Runs the base setup first, then pre-creates four fire bullets and the skill pools, the
        // largest of which (six) holds the meteors.
        base.Start();
        PoolManager.instance.CreatePool(firePrefab, 4);
        PoolManager.instance.CreatePool(skill1Prefab, 3);
        PoolManager.instance.CreatePool(skill2Prefab, 3);
        PoolManager.instance.CreatePool(skill3Prefab, 3);
        PoolManager.instance.CreatePool(skill4Prefab, 6);
    }
    public override void Attack1()
    {
        if (GameStatic.isPVPMode)
        {
            // Fires only when there is a target, the PvP victim is set and RaycastChecking passes;
            // id, owner and damage are filled in before LinearLaunchObject, which receives the
            // victim's GameObject as its target.
            if (player.target && player._soldierBase && player.RaycastChecking())
            {
                var go = PoolManager.instance.ReuseObject(firePrefab, atk1Pos.position, Quaternion.identity);
                var bull = go.GetComponent<BulletBase>();
                bull.id = (int)player.selfID;
                bull.GetComponent<Fire__90005>()._player = player;
                bull.damage = Random.Range(player.atkMin, player.atkMax);
                bull.LinearLaunchObject(atk1Pos.position, player._soldierBase.gameObject, 7f);
            }
        }
        else
        {
            if(player.target && player.monsterBase && player.RaycastChecking())
            {
                var go = PoolManager.instance.ReuseObject(firePrefab, atk1Pos.position, Quaternion.identity);
                var bull = go.GetComponent<BulletBase>();
                bull.id = (int)player.selfID;
                bull.GetComponent<Fire__90005>()._player = player;
                bull.damage = Random.Range(player.atkMin, player.atkMax);
                bull.LinearLaunchObject(atk1Pos.position, player.monsterBase.gameObject, 7f);
            }
        }
    }
    public override void Attack2()
    {
        if (GameStatic.isPVPMode)
        {
            // Identical to Attack1 except that the bullet starts at atk2Pos.
            if (player.target && player._soldierBase && player.RaycastChecking())
            {
                var go = PoolManager.instance.ReuseObject(firePrefab, atk2Pos.position, Quaternion.identity);
                var bull = go.GetComponent<BulletBase>();
                bull.id = (int)player.selfID;
                bull.GetComponent<Fire__90005>()._player = player;
                bull.damage = Random.Range(player.atkMin, player.atkMax);
                bull.LinearLaunchObject(atk2Pos.position, player._soldierBase.gameObject, 7f);
            }
        }
        else
        {
            if (player.target && player.monsterBase && player.RaycastChecking())
            {
                var go = PoolManager.instance.ReuseObject(firePrefab, atk2Pos.position, Quaternion.identity);
                var bull = go.GetComponent<BulletBase>();
                bull.id = (int)player.selfID;
                bull.GetComponent<Fire__90005>()._player = player;
                bull.damage = Random.Range(player.atkMin, player.atkMax);
                bull.LinearLaunchObject(atk2Pos.position, player.monsterBase.gameObject, 7f);
            }
        }
    }

    public override void Skill1()
    {
        if (player.target)
        {
            SoundManager.Play("90005Skill1SFX");
            // Spawns directly on the target, so nothing happens without one; damage is twice
            // atkMax, so 80 gives 160.
            var skill1 = PoolManager.instance.ReuseObject(skill1Prefab, player.target.transform.position, Quaternion.identity);
            var skill1Controller = skill1.GetComponent<Skill1__90005>();
            skill1Controller.targetLayerMask = player.targetLayerMask;
            skill1Controller.id = (int)player.selfID;
            skill1Controller.damage = player.atkMax * 2;
        }
    }

    public override void Skill2()
    {
        if (player.target)
        {
            SoundManager.Play("90005Skill2SFX");
            var skill2 = PoolManager.instance.ReuseObject(skill2Prefab, player.target.transform.position, Quaternion.identity);
            var skill2Controller = skill2.GetComponent<Skill2__90005>();
            skill2Controller.targetLayerMask = player.targetLayerMask;
            skill2Controller.id = (int)player.selfID;
            // 2.5 times atkMax, so 80 gives 200.
            skill2Controller.damage = player.atkMax * 2.5f;
        }
    }

    public override void Skill3()
    {
        if (player.target)
        {
            SoundManager.Play("90005Skill2SFX");
            // Faces left when isFacing is true, and the effect's x scale mirrors that.
            var direction = !player.isFacing ? Vector2.right : -Vector2.right;
            var skill3Effect = PoolManager.instance.ReuseObject(skill3Prefab, player.selfTransform.position, Quaternion.identity);
            skill3Effect.transform.localScale = new Vector3(direction.x, 1, 1);
            // All three 3-unit rows are cast with no early exit, so a target spanning several rows
            // is damaged once per row at three times atkMax.
            for (int i = 0; i < 3; i++)
            {
                var originPosition = new Vector2(player.selfTransform.position.x, player.selfTransform.position.y + i * player.verticalDistanceBetweenRays);
                var hits = Physics2D.RaycastAll(originPosition, direction, 3, player.targetLayerMask);
                foreach (var hit in hits)
                {
                    if (hit)
                    {
                        hit.collider.gameObject.GetComponent<IHealth>().ApplyDamage((int)player.selfID, player.atkMax * 3);
                    }
                }
            }
        }
    }

    public override void Skill4()
    {
        SoundManager.Play("90005Skill2SFX");
        // i only advances on a valid map point; after 30 samples the loop ends with fewer than three
        // meteors if the map rejects the rest.
        for (int i = 0, tries = 0; i < 3 && tries < 30; tries++)
        {
            // Only the x of the circle sample is forced forward, up to 2 units; the facing sign
            // multiplies the whole offset, which also flips y, but y stays within -1 to 1.
            Vector3 pos = Random.insideUnitCircle;
            Vector3 target = player.selfTransform.position + new Vector3(Mathf.Abs(pos.x) * 2, pos.y, pos.z) * (player.isFacing ? -1 : 1);
            if (player.navAgent.map.PointIsValid(target))
            {
                // Each meteor starts at the fixed world point (-3, 3, 0) and only flies once
                // DoMove runs, after damage, stun time, owner, id, mask and destination are set.
                var skill4 = PoolManager.instance.ReuseObject(skill4Prefab, new Vector3(-3, 3, 0), Quaternion.identity);
                var skill4Controller = skill4.GetComponent<Skill4__90005>();
                skill4Controller.damage = player.atkMax * 1.5f;
                skill4Controller.timeStun = 3;
                skill4Controller.player = player;
                skill4Controller.id = (int)player.selfID;
                skill4Controller.targetLayerMask = player.targetLayerMask;
                skill4Controller.toPosition = target;
                skill4Controller.DoMove();
                i++;
            }
        }
    }
}
