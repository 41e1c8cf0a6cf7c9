/*
 * Turns incoming hits into boss hp loss after armor and drives a pop-up health bar. On the fatal
 * hit it calls Dead() and bumps the GameStatic kill tallies. The id overload also credits the kill
 * to a source tally picked by id. The area overloads pass one hit to every matching IHealth near
 * the boss.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHealth : HealthBase
{
    BossController boss;
    public GameObject canvasHealth;
    public Image imgFill;

    void Awake()
    {
        // Awake fills this before any hit, so every method assumes a BossController sits on the
        // same object.
        boss = GetComponent<BossController>();
    }

    public override void ApplyDamage(float damage)
    {
        base.ApplyDamage(damage);
        // Once isDead is set, hp and the kill tallies are left unchanged by further hits.
        if (boss.isDead)
            return;

        // Armor scales damage by 100/(100+armor): damage 50 against armor 25 gives 50*100/125 =
        // 40, and armor 0 lets the full amount through.
        float realDamage = damage * (100f / (100 + boss.armor));

        boss.currentHp -= realDamage;
        if (boss.currentHp > 0)
        {
            SetHealthBar(boss.currentHp, boss.hp);
        }
        else
        {
            boss.Dead();
            SetHealthBar(0, boss.hp);
            GameStatic.TrackingEnemiesDestroyed++;
            GameStatic.TrackingEnemiesDailyDestroyed++;
            GameStatic.TrackingBossDestroyed++;
        }
    }

    public override void ApplyDamage(int id, float damage)
    {
        if (boss.isDead)
            return;

        float realDamage = damage * (100f / (100 + boss.armor));

        boss.currentHp -= realDamage;
        if (boss.currentHp > 0)
        {
            SetHealthBar(boss.currentHp, boss.hp);
        }
        else
        {
            // Only the fatal hit is credited. Ids in this list go to the soldier tally, 7003 to
            // the tower tally, and 90001 to 90007 to the hero tally; any other id adds to the
            // general tallies only.
            if (id == 61001 || id == 61002 || id == 61003 || id == 61004 || id == 61005
                || id == 62001 || id == 62002 || id == 62003 || id == 62004 || id == 62005
                || id == 63001 || id == 63002 || id == 63003 || id == 63004 || id == 63005)
            {
                GameStatic.TrackingEnemiesDestroyedBySoldier++;
            }
            else if (id == 7003)
            {
                GameStatic.TrackingEnemiesDestroyedByTower++;
            }
            else if (id == 90001 || id == 90002 || id == 90003 || id == 90004 || id == 90005 || id == 90006 || id == 90007)
            {
                GameStatic.TrackingEnemiesDestroyedByHero++;
            }
            GameStatic.TrackingEnemiesDestroyed++;
            GameStatic.TrackingEnemiesDailyDestroyed++;
            GameStatic.TrackingBossDestroyed++;
            boss.Dead();
            SetHealthBar(0, boss.hp);
        }
    }

    public override void ApplyDamageToNeighbourOject(float damage, float radius)
    {
        base.ApplyDamageToNeighbourOject(damage, radius);
        // Every collider on the boss's own layer and tag within radius of its center point gets
        // the hit, so an object with two such colliders is hit twice.
        Collider2D[] targets = Physics2D.OverlapCircleAll(boss.centerPoint, radius, boss.selfLayerMask);
        foreach (Collider2D coll in targets)
        {
            if (coll.gameObject.CompareTag(boss.selfTag) && coll.gameObject.GetComponent<IHealth>() != null)
                coll.gameObject.GetComponent<IHealth>().ApplyDamage(damage);
        }
    }

    public override void ApplyDamageToNeighbourOject(int id, float damage, float radius)
    {
        Collider2D[] targets = Physics2D.OverlapCircleAll(boss.centerPoint, radius, boss.selfLayerMask);
        foreach (Collider2D coll in targets)
        {
            if (coll.gameObject.CompareTag(boss.selfTag) && coll.gameObject.GetComponent<IHealth>() != null)
                coll.gameObject.GetComponent<IHealth>().ApplyDamage(id, damage);
        }
    }

    public void Active()
    {
        canvasHealth.SetActive(true);
    }

    public void DeActive()
    {
        canvasHealth.SetActive(false);
    }

    void SetHealthBar(float current, float total)
    {
        // Fill is the hp fraction, e.g. 30 of 120 gives 0.25.
        imgFill.fillAmount = current / total;
        // The hide timer starts only when the bar turns on, so during a steady burst of hits the
        // bar still hides 0.5 s after the first hit.
        if (!canvasHealth.activeSelf)
        {
            Active();
            CancelInvoke("DeActive");
            Invoke("DeActive", .5f);
        }
    }
}
