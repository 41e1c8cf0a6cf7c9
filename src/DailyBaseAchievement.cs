/*
 * Mirrors the long-term achievement classes for daily goals, with the same constructor-filled
 * fields and the same Update, Progress, ProgressText and Reward cycle. Each kind reads a daily
 * GameStatic counter and keeps its flags in GameStatic.DailyAchievementPrefs[id]. It reports
 * through GameStatic.UnlockDailyAchievement and EarnDailyAchievement instead of the long-term
 * calls. Rewards land in several stores: Diamond, Potion, a fixed ItemBagPrefs slot, or a
 * SeedPrefs entry chosen per achievement.
 */
using CodeStage.AntiCheat.ObscuredTypes;
public class BaseAchievementDaily
{
    /// <summary>
    /// Index into GameStatic.DailyAchievementPrefs and, plus one, the number shown in the name.
    /// </summary>
    protected int id;
    /// <summary>
    /// Also the divisor in Progress; every listed daily target is positive.
    /// </summary>
    protected int target;
    protected int rewardValue;

    protected string icon;
    protected string iconReward;
    protected string name_vn;
    protected string name_en;
    protected string desc_vn;
    protected string desc_en;

    public BaseAchievementDaily()
    {
    }

    public int Id { get { return id; } }
    public string Icon { get { return icon; } }
    public string IconReward { get { return iconReward; } }
    public int RewardValue { get { return rewardValue; } }
    /// <summary>
    /// Only VN and EN have text; other languages get an empty string, and Description follows the
    /// same rule.
    /// </summary>
    public string Name(EnumID.Language lang)
    {
        if(lang == EnumID.Language.VN)
        {
            return name_vn;
        }
        else if(lang == EnumID.Language.EN)
        {
            return name_en;
        }
        return string.Empty;
    }

    public string Description(EnumID.Language lang)
    {
        if (lang == EnumID.Language.VN)
        {
            return desc_vn;
        }
        else if (lang == EnumID.Language.EN)
        {
            return desc_en;
        }
        return string.Empty;
    }
    /// <summary>
    /// True only when the stored flag equals 1; each Update skips its unlock call once this is
    /// true.
    /// </summary>
    public bool Locked()
    {
        return GameStatic.DailyAchievementPrefs[id].locked == 1 ? true : false;
    }
    public bool Earned()
    {
        return GameStatic.DailyAchievementPrefs[id].earned == 1 ? true : false;
    }
    /// <summary>
    /// Base versions do nothing or return 0 or null; all six daily kinds here override each of
    /// them.
    /// </summary>
    public virtual void Update()
    {

    }
    public virtual float Progress() { return 0f; }
    public virtual string ProgressText() { return null; }
    public virtual void Reward()
    { }
}
/// <summary>
/// Tracks GameStatic.TrackingEnemiesDailyDestroyed and pays rewardValue in diamonds.
/// </summary>
class DailyAchievement1 : BaseAchievementDaily
{
    public DailyAchievement1(string icon, string iconReward, int id, int enemyKilled, int diamondReward)
    {
        this.id = id;
        target = enemyKilled;
        rewardValue = diamondReward;

        this.icon = icon;
        this.iconReward = iconReward;
        name_vn = "Thành tích " + (id + 1);
        name_en = "Achievement " + (id + 1);
        desc_vn = "Giết " + target + " kẻ địch";
        desc_en = "Kill " + target + " enemies";
    }
    public override float Progress()
    {
        // The float cast avoids integer division: 50 kills against a target of 200 gives 0.25, and
        // counts above target give more than 1.
        return (float)GameStatic.TrackingEnemiesDailyDestroyed / target;
    }

    public override string ProgressText()
    {
        return GameStatic.TrackingEnemiesDailyDestroyed + " / " + target;
    }

    public override void Update()
    {
        // Reaching exactly target is enough; the Locked() check keeps UnlockDailyAchievement from
        // being called again once the flag is set.
        if (!Locked() && GameStatic.TrackingEnemiesDailyDestroyed >= target)
        {
            GameStatic.UnlockDailyAchievement(id);
        }
    }

    public override void Reward()
    {
        // Diamonds are granted first, then EarnDailyAchievement records the claim.
        GameStatic.Diamond += rewardValue;
        GameStatic.EarnDailyAchievement(id);
    }
}
/// <summary>
/// Same pattern on GameStatic.TrackingDailyWined, paid in diamonds.
/// </summary>
class DailyAchievement2 : BaseAchievementDaily
{
    public DailyAchievement2(string icon, string iconReward, int id, int wined, int diamondReward)
    {
        this.id = id;
        target = wined;
        rewardValue = diamondReward;

        this.icon = icon;
        this.iconReward = iconReward;
        name_vn = "Thành tích " + (id + 1);
        name_en = "Achievement " + (id + 1);
        desc_vn = "Chiến thắng " + target + " lần";
        desc_en = "Win " + target + " times";
    }
    public override float Progress()
    {
        return (float)GameStatic.TrackingDailyWined / target;
    }

    public override string ProgressText()
    {
        return GameStatic.TrackingDailyWined + " / " + target;
    }

    public override void Update()
    {
        if (!Locked() && GameStatic.TrackingDailyWined >= target)
        {
            GameStatic.UnlockDailyAchievement(id);
        }
    }

    public override void Reward()
    {
        GameStatic.Diamond += rewardValue;
        GameStatic.EarnDailyAchievement(id);
    }
}
/// <summary>
/// Same pattern on GameStatic.TrackingDailyUsedSkillMap; rewardValue goes to GameStatic.Potion.
/// </summary>
class DailyAchievement3 : BaseAchievementDaily
{
    public DailyAchievement3(string icon, string iconReward, int id, int skillMapUsed, int rewardValue)
    {
        this.id = id;
        target = skillMapUsed;
        this.rewardValue = rewardValue;

        this.icon = icon;
        this.iconReward = iconReward;
        name_vn = "Thành tích " + (id + 1);
        name_en = "Achievement " + (id + 1);
        desc_vn = "Sử dụng skill map " + target + " lần";
        desc_en = "Use skill of castle " + target + " times";
    }
    public override float Progress()
    {
        return (float)GameStatic.TrackingDailyUsedSkillMap / target;
    }

    public override string ProgressText()
    {
        return GameStatic.TrackingDailyUsedSkillMap + " / " + target;
    }

    public override void Update()
    {
        if (!Locked() && GameStatic.TrackingDailyUsedSkillMap >= target)
        {
            GameStatic.UnlockDailyAchievement(id);
        }
    }

    public override void Reward()
    {
        GameStatic.Potion += rewardValue;
        GameStatic.EarnDailyAchievement(id);
    }
}
/// <summary>
/// Same pattern on GameStatic.TrackingDailyUsedItemMap.
/// </summary>
class DailyAchievement4 : BaseAchievementDaily
{
    public DailyAchievement4(string icon, string iconReward, int id, int itemMapUsed, int rewardValue)
    {
        this.id = id;
        target = itemMapUsed;
        this.rewardValue = rewardValue;

        this.icon = icon;
        this.iconReward = iconReward;
        name_vn = "Thành tích " + (id + 1);
        name_en = "Achievement " + (id + 1);
        desc_vn = "Sử dụng item map " + target + " lần";
        desc_en = "Use item in battle " + target + " times";
    }
    public override float Progress()
    {
        return (float)GameStatic.TrackingDailyUsedItemMap / target;
    }

    public override string ProgressText()
    {
        return GameStatic.TrackingDailyUsedItemMap + " / " + target;
    }

    public override void Update()
    {
        if (!Locked() && GameStatic.TrackingDailyUsedItemMap >= target)
        {
            GameStatic.UnlockDailyAchievement(id);
        }
    }

    public override void Reward()
    {
        // The reward always goes to slot 5 of GameStatic.ItemBagPrefs; nothing in this class
        // selects another slot.
        GameStatic.ItemBagPrefs[5].Quantity += rewardValue;
        GameStatic.EarnDailyAchievement(id);
    }
}
/// <summary>
/// Same pattern on GameStatic.TrackingDailySoldierCalled, paid into a SeedPrefs entry.
/// </summary>
class DailyAchievement5 : BaseAchievementDaily
{
    /// <summary>
    /// Index into GameStatic.SeedPrefs used by Reward; it must be within that array's bounds.
    /// </summary>
    int type;
    public DailyAchievement5(string icon, string iconReward, int id, int calledSoldier, int rewardValue,int type)
    {
        this.id = id;
        target = calledSoldier;
        this.rewardValue = rewardValue;
        this.type = type;

        this.icon = icon;
        this.iconReward = iconReward;
        name_vn = "Thành tích " + (id + 1);
        name_en = "Achievement " + (id + 1);
        desc_vn = "Gọi " + target + " lính đánh thuê";
        desc_en = "Call " + target + " soldiers";
    }
    public override float Progress()
    {
        return (float)GameStatic.TrackingDailySoldierCalled / target;
    }

    public override string ProgressText()
    {
        return GameStatic.TrackingDailySoldierCalled + " / " + target;
    }

    public override void Update()
    {
        if (!Locked() && GameStatic.TrackingDailySoldierCalled >= target)
        {
            GameStatic.UnlockDailyAchievement(id);
        }
    }

    public override void Reward()
    {
        GameStatic.SeedPrefs[type].seed += rewardValue;
        GameStatic.EarnDailyAchievement(id);
    }
}
/// <summary>
/// Same pattern on GameStatic.TrackingDailyVideoWatched, paid in diamonds.
/// </summary>
class DailyAchievement6 : BaseAchievementDaily
{
    public DailyAchievement6(string icon, string iconReward, int id, int videoWatched, int rewardValue)
    {
        this.id = id;
        target = videoWatched;
        this.rewardValue = rewardValue;

        this.icon = icon;
        this.iconReward = iconReward;
        name_vn = "Thành tích " + (id + 1);
        name_en = "Achievement " + (id + 1);
        desc_vn = "Xem video quảng cáo "+ target +" lần";
        desc_en = "Watch " + target +" video ADS";
    }
    public override float Progress()
    {
        return (float)GameStatic.TrackingDailyVideoWatched / target;
    }

    public override string ProgressText()
    {
        return GameStatic.TrackingDailyVideoWatched + " / " + target;
    }

    public override void Update()
    {
        if (!Locked() && GameStatic.TrackingDailyVideoWatched >= target)
        {
            GameStatic.UnlockDailyAchievement(id);
        }
    }

    public override void Reward()
    {
        GameStatic.Diamond += rewardValue;
        GameStatic.EarnDailyAchievement(id);
    }
}
