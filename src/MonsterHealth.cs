/*
 * Keeps a monster's health on its MonsterController. Damage is reduced by armor, subtracted from
 * currentHp and shown on the HealthBar. While the monster is alive, low health can trigger a
 * special behaviour; at zero the monster dies and the kill counters go up. The id overload also
 * credits the kill to soldiers, a tower or heroes. The neighbour methods pass damage on to
 * same-tag units within a radius.
 */
using UnityEngine;

public class MonsterHealth : HealthBase {

    HealthBar healthBar;
    MonsterController monster;
    /// <summary>
    /// Keeps the 13014 trigger to one firing; no code in this class resets it.
    /// </summary>
    bool isSkill13014;

    void Awake () {
        monster = GetComponent<MonsterController> ();
        healthBar = GetComponent<HealthBar> ();
    }

    void SetSpecialSkillMonster () {
        if (monster.selfID == EnumID.MonsterID.ID_12012) {
            // The threshold is 35% of max, so hp 200 means below 70; 12012 calls DoExplosive on
            // every hit under it, because it has no once-only flag.
            if (monster.currentHp < monster.hp * 0.35f) {
                monster.DoExplosive ();
            }
        } else if (monster.selfID == EnumID.MonsterID.ID_13014) {
            if (monster.currentHp < monster.hp * 0.35f && !isSkill13014) {
                monster.animator.SetTrigger ("skill1");
                isSkill13014 = true;
            }
        }
    }

    public override void AdditionHealth (int hp) {
        base.AdditionHealth (hp);
        // Healing adds only when hp is positive and the monster is below max, and it caps at max:
        // max 100, current 90 and heal 30 gives 100, while the text still shows 30.
        if (hp > 0 && monster.currentHp < monster.hp) {
            GameManager.Instance.CreateTextHP (monster.centerPoint, hp);
            if (monster.currentHp + hp >= monster.hp) {
                monster.currentHp = monster.hp;
            } else {
                monster.currentHp += hp;
            }
        }
        // The bar is refreshed even when no healing was applied.
        healthBar.SetHealthBar (monster.currentHp, monster.hp);
    }

    public override void ApplyDamage (float damage) {
        // Returning when already dead stops a second kill from being counted.
        if (monster.isDead)
            return;

        // damage × 100 / (100 + armor): 30 damage against armor 50 deals 20.
        float realDamage = damage * (100f / (100 + monster.armor));
        monster.currentHp -= realDamage;
        GameManager.Instance.AddHitText (monster.topPoint, monster.selfTransform);
        GameManager.Instance.AddBloodEffect (monster.centerPoint);
        if (monster.currentHp > 0) {
            healthBar.SetHealthBar(monster.currentHp, monster.hp);
            SetSpecialSkillMonster ();
        } else {
            monster.Dead ();
            GameStatic.TrackingEnemiesDestroyed++;
            GameStatic.TrackingEnemiesDailyDestroyed++;
        }
    }

    public override void ApplyDamageToNeighbourOject (float damage, float radius) {
        Collider2D[] targets = Physics2D.OverlapCircleAll (monster.centerPoint, radius, monster.selfLayerMask);
        for (int i = 0; i < targets.Length; ++i) {
            if (targets[i].gameObject.CompareTag (monster.selfTag) && targets[i].gameObject.GetComponent<IHealth> () != null) {
                targets[i].gameObject.GetComponent<IHealth> ().ApplyDamage (damage);
            }
        }
    }

    public override void ApplyDamage (int id, float damage) {
        if (monster.isDead)
            return;

        float realDamage = damage * (100f / (100 + monster.armor));
        monster.currentHp -= realDamage;
        GameManager.Instance.AddHitText (monster.topPoint, monster.selfTransform);
        GameManager.Instance.AddBloodEffect (monster.centerPoint);

        if (monster.currentHp > 0) {
            healthBar.SetHealthBar (monster.currentHp, monster.hp);
            SetSpecialSkillMonster ();
        } else {
            // Kills by the listed soldier ids, by 7003 or by 90001 to 90007 go to the soldier,
            // tower or hero counter; any other id adds only to the two totals.
            if(id == 61001
                || id == 61002
                || id == 61003
                || id == 61004
                || id == 61005
                || id == 62001
                || id == 62002
                || id == 62003
                || id == 62004
                || id == 62005
                || id == 63001
                || id == 63002
                || id == 63003
                || id == 63004
                || id == 63005
                )
                GameStatic.TrackingEnemiesDestroyedBySoldier++;
            else if(id == 7003)
                GameStatic.TrackingEnemiesDestroyedByTower++;
            else if(id == 90001
                || id == 90002
                || id == 90003
                || id == 90004
                || id == 90005
                || id == 90006
                || id == 90007)
                GameStatic.TrackingEnemiesDestroyedByHero++;
            GameStatic.TrackingEnemiesDestroyed++;
            GameStatic.TrackingEnemiesDailyDestroyed++;
            monster.Dead ();
        }
    }

    public override void ApplyDamageToNeighbourOject (int id, float damage, float radius) {
        // The circle is centred on this monster with its own layer mask, so the monster itself is
        // caught if its collider lies inside; each unit takes the full damage, which is not split.
        Collider2D[] targets = Physics2D.OverlapCircleAll (monster.centerPoint, radius, monster.selfLayerMask);
        for (int i = 0; i < targets.Length; ++i) {
            if (targets[i].gameObject.CompareTag (monster.selfTag)) {
                targets[i].gameObject.GetComponent<IHealth> ().ApplyDamage (id, damage);
            }
        }
    }
}
