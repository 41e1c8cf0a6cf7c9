using UnityEngine;

/// <summary>
/// Health of the hero. It reads and writes the stats on the PlayerController on the same object,
/// keeps the HealthBar in step and tells the HUD each change (Player.HP_CHANGED).
/// </summary>
public class PlayerHealth : HealthBase
{
    PlayerController player;
    HealthBar healthBar;

    private void Awake()
    {
        player = GetComponent<PlayerController>();
        healthBar = GetComponent<HealthBar>();
    }

    /// <summary>
    /// The payload the HUD reads: { float hp, int maxHp }; an enemy PVP hero's health is not the
    /// HUD's.
    /// </summary>
    void HpChanged()
    {
        if (!player.isEnemy)
        {
            EventManager.TriggerEvent(EventID.Player.HP_CHANGED, new object[] { player.CurrentHp, (int)player.hp });
        }
    }

    /// <summary>
    /// A dead or invulnerable hero takes no damage. Defense reduces every hit like armor: 100
    /// damage against 50 gives about 66.7.
    /// </summary>
    public override void ApplyDamage(float damage)
    {
        if (player.isDead || player.isImmortal)
        {
            return;
        }

        var dam = damage * (100.0f / (100 + player.def));
        var actualDam = player.CurrentHp - dam >= 0 ? dam : player.CurrentHp;
        player.CurrentHp -= dam;

        if (GameStatic.isPVPMode)
        {
            if (player.isEnemy)
            {
                player._pvpController.MakeDamageEnemy(actualDam);
            }
            else
            {
                player._pvpController.MakeDamagePlayer(actualDam);
            }
        }
        GameManager.Instance.AddBloodEffect(player.centerPoint);
        HpChanged();

        if (player.CurrentHp > 0)
        {
            healthBar.SetHealthBar(player.CurrentHp, player.hp);
        }
        else
        {
            player.Dead();
        }
    }

    public override void ApplyDamage(int id, float damage)
    {
        ApplyDamage(damage);
    }

    /// <summary>
    /// Hits every collider of the hero's own layer and tag around him, the hero included.
    /// </summary>
    public override void ApplyDamageToNeighbourOject(float damage, float radius)
    {
        var hitColliders = Physics2D.OverlapCircleAll(player.centerPoint, radius, 1 << gameObject.layer);
        foreach (var col in hitColliders)
        {
            if (col.gameObject.CompareTag(gameObject.tag) && col.gameObject.GetComponent<IHealth>() != null)
            {
                col.gameObject.GetComponent<IHealth>().ApplyDamage(damage);
            }
        }
    }

    public override void ApplyDamageToNeighbourOject(int id, float damage, float radius)
    {
        ApplyDamageToNeighbourOject(damage, radius);
    }

    /// <summary>
    /// Heals up to the maximum; a stage mission can cut the hero's own healing by
    /// PercentRecoverOfHero percent.
    /// </summary>
    public override void AdditionHealth(int hp)
    {
        hp = Mathf.RoundToInt(hp * (100 - GameManager.Instance.PercentRecoverOfHero) / 100f);
        GameManager.Instance.CreateTextHP(player.centerPoint, hp);
        player.CurrentHp = Mathf.Min(player.CurrentHp + hp, player.hp);
        HpChanged();
        healthBar.SetHealthBar(player.CurrentHp, player.hp);
    }
}
