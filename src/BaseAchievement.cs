/*
 * Defines the shared shape of a long-term achievement and nine concrete kinds. Each kind is filled
 * entirely by its constructor with id, target, reward amount, icons, and Vietnamese and English
 * texts built from id and target. Update compares a GameStatic value with target and calls
 * GameStatic.UnlockAchievement while the pref is not marked locked; for Achievement8 that value is
 * whether any hero has reached the level. Progress and ProgressText report the value against
 * target for display, and Reward grants diamonds or Soul and then calls
 * GameStatic.EarnAchievement. Locked and Earned read flags from GameStatic.AchievementPrefs[id],
 * so id doubles as the index into that array.
 */
using CodeStage.AntiCheat.ObscuredTypes;
public class BaseAchievement
{
    /// <summary>
    /// Zero-based; indexes GameStatic.AchievementPrefs in Locked and Earned and is shown as id + 1
    /// in the name.
    /// </summary>
    protected int id;
    /// <summary>
    /// Threshold the tracked value must reach or pass. It is also the divisor in Progress, where a
    /// zero target would give infinity or NaN from float division instead of an exception; every
    /// catalogue entry uses a positive target.
    /// </summary>
    protected int target;

    protected string icon;
    protected string iconReward;
    protected string name;
    protected string name_en;
    protected string description;
    protected string description_en;
    /// <summary>
    /// Amount granted by Reward: diamonds for most kinds, Soul for Achievement5, Achievement6 and
    /// Achievement9 types 1 and 2.
    /// </summary>
    protected int rewardValue;

    public BaseAchievement()
    {
    }

    public int Id { get { return id; } }
    public string Icon { get { return icon; } }
    public string IconReward { get { return iconReward; } }
    /// <summary>
    /// Picks the Vietnamese or English text; any other language value returns an empty string
    /// rather than falling back to either one.
    /// </summary>
    public string Name(EnumID.Language lang)
    {
        if(lang == EnumID.Language.VN)
        {
            return name;
        }
        else if(lang == EnumID.Language.EN)
        {
            return name_en;
        }
        return string.Empty;
    }

    /// <summary>
    /// Same language rule as Name.
    /// </summary>
    public string Description(EnumID.Language lang)
    {
        if (lang == EnumID.Language.VN)
        {
            return description;
        }
        else if (lang == EnumID.Language.EN)
        {
            return description_en;
        }
        return string.Empty;
    }
    public int RewardValue { get { return rewardValue; } }
    /// <summary>
    /// True only when the stored flag is exactly 1; any other value, including 0, reads as false.
    /// Each subclass Update skips its unlock call once this is true.
    /// </summary>
    public bool Locked()
    {
        return GameStatic.AchievementPrefs[id].locked == 1 ? true : false;
    }
    /// <summary>
    /// Like Locked, true only when the earned flag of the same pref entry equals 1.
    /// </summary>
    public bool Earned()
    {
        return GameStatic.AchievementPrefs[id].earned == 1 ? true : false;
    }

    /// <summary>
    /// The base Update, Progress, ProgressText and Reward do nothing or return 0 or null; every
    /// subclass here overrides all four.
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
/// Tracks all enemies destroyed through GameStatic.TrackingEnemiesDestroyed and pays rewardValue in
/// diamonds.
/// </summary>
class Achievement1 : BaseAchievement
{
    public Achievement1(string icon, string iconReward, int id, int enemyKilled, int diamondReward)
    {
        this.id = id;
        target = enemyKilled;
        rewardValue = diamondReward;

        this.icon = icon;
        this.iconReward = iconReward;
        // For example, id 0 gives "Achievement 1"; the Vietnamese and English strings are kept
        // side by side for Name and Description.
        name = "Thành tích " + (id + 1);
        name_en = "Achievement " + (id + 1);
        description = "Giết " + target + " kẻ địch";
        description_en = "Kill " + target + " enemies";
    }
    public override float Progress()
    {
        // The cast makes the division floating point: 125 kills against a target of 500 gives
        // 0.25, where integer division would give 0. The result is not clamped, so 1000 kills
        // gives 2.0.
        return (float)GameStatic.TrackingEnemiesDestroyed / target;
    }

    public override string ProgressText()
    {
        // Formats the raw counter against target, for example "125 / 500"; like Progress it can
        // show a value above target.
        return GameStatic.TrackingEnemiesDestroyed + " / " + target;
    }

    public override void Update()
    {
        // Reaching exactly target is enough; the Locked() check keeps UnlockAchievement from being
        // called again once the flag is set.
        if (!Locked() && GameStatic.TrackingEnemiesDestroyed >= target)
        {
            GameStatic.UnlockAchievement(id);
        }
    }

    public override void Reward()
    {
        // Diamonds are granted first, then GameStatic.EarnAchievement records the achievement as
        // earned.
        GameStatic.Diamond += rewardValue;
        GameStatic.EarnAchievement(id);
    }
}
/// <summary>
/// Same pattern as Achievement1, driven by GameStatic.TrackingBossDestroyed and paid in diamonds.
/// </summary>
class Achievement2 : BaseAchievement
{
    public Achievement2(string icon, string iconReward, int id, int bossKilled, int diamondReward)
    {
        this.id = id;
        target = bossKilled;
        rewardValue = diamondReward;

        this.icon = icon;
        this.iconReward = iconReward;
        name = "Thành tích " + (id + 1);
        name_en = "Achievement " + (id + 1);
        description = "Giết " + target + " boss";
        description_en = "Kill " + target + " bosses";
    }
    public override float Progress()
    {
        return (float)GameStatic.TrackingBossDestroyed / target;
    }

    public override string ProgressText()
    {
        return GameStatic.TrackingBossDestroyed + " / " + target;
    }

    public override void Update()
    {
        if (!Locked() && GameStatic.TrackingBossDestroyed >= target)
        {
            GameStatic.UnlockAchievement(id);
        }
    }

    public override void Reward()
    {
        GameStatic.Diamond += rewardValue;
        GameStatic.EarnAchievement(id);
    }
}
/// <summary>
/// Same pattern, driven by GameStatic.TrackingGoldEarned and paid in diamonds.
/// </summary>
class Achievement3 : BaseAchievement
{
    public Achievement3(string icon, string iconReward, int id, int goldEarned, int diamondReward)
    {
        this.id = id;
        target = goldEarned;
        rewardValue = diamondReward;

        this.icon = icon;
        this.iconReward = iconReward;
        name = "Thành tích " + (id + 1);
        name_en = "Achievement " + (id + 1);
        description = "Kiếm " + target + " vàng";
        description_en = "Earn " + target + " gold";
    }
    public override float Progress()
    {
        return (float)GameStatic.TrackingGoldEarned / target;
    }

    public override string ProgressText()
    {
        return GameStatic.TrackingGoldEarned + " / " + target;
    }

    public override void Update()
    {
        if (!Locked() && GameStatic.TrackingGoldEarned >= target)
        {
            GameStatic.UnlockAchievement(id);
        }
    }

    public override void Reward()
    {
        GameStatic.Diamond += rewardValue;
        GameStatic.EarnAchievement(id);
    }
}
/// <summary>
/// Same pattern, driven by GameStatic.TrackingCastleUpgrade and paid in diamonds.
/// </summary>
class Achievement4 : BaseAchievement
{
    public Achievement4(string icon, string iconReward, int id, int castleUpgraded, int diamondReward)
    {
        this.id = id;
        target = castleUpgraded;
        rewardValue = diamondReward;

        this.icon = icon;
        this.iconReward = iconReward;
        name = "Thành tích " + (id + 1);
        name_en = "Achievement " + (id + 1);
        description = "Nâng cấp thành " + target + " lần";
        description_en = "Upgrade castle " + target + " times";
    }
    public override float Progress()
    {
        return (float)GameStatic.TrackingCastleUpgrade / target;
    }

    public override string ProgressText()
    {
        return GameStatic.TrackingCastleUpgrade + " / " + target;
    }

    public override void Update()
    {
        if (!Locked() && GameStatic.TrackingCastleUpgrade >= target)
        {
            GameStatic.UnlockAchievement(id);
        }
    }

    public override void Reward()
    {
        GameStatic.Diamond += rewardValue;
        GameStatic.EarnAchievement(id);
    }
}
/// <summary>
/// Tracks wins through GameStatic.TrackingWined, but pays Soul to one hero instead of diamonds.
/// </summary>
class Achievement5 : BaseAchievement
{
    /// <summary>
    /// Hero id handed to GameStatic.getHeroPref in Reward; the catalogue passes the same number as
    /// the iconReward string.
    /// </summary>
    private int idHero;
    public Achievement5(string icon, string iconReward, int id, int wined, int soulReward, int idHero)
    {
        this.id = id;
        target = wined;
        rewardValue = soulReward;
        this.idHero = idHero;

        this.icon = icon;
        this.iconReward = iconReward;
        name = "Thành tích " + (id + 1);
        name_en = "Achievement " + (id + 1);
        description = "Chiến thắng " + target + " lần";
        description_en = "Win " + target + " times";
    }
    public override float Progress()
    {
        return (float)GameStatic.TrackingWined / target;
    }

    public override string ProgressText()
    {
        return GameStatic.TrackingWined + " / " + target;
    }

    public override void Update()
    {
        if (!Locked() && GameStatic.TrackingWined >= target)
        {
            GameStatic.UnlockAchievement(id);
        }
    }

    public override void Reward()
    {
        // rewardValue goes to the Soul of the hero pref returned for idHero, not to Diamond.
        GameStatic.getHeroPref(idHero).Soul += rewardValue;
        GameStatic.EarnAchievement(id);
    }
}
/// <summary>
/// Tracks losses through GameStatic.TrackingLosed and pays Soul to the soldier selected by
/// idSoldier through GameStatic.getSoldierPref.
/// </summary>
class Achievement6 : BaseAchievement
{
    int idSoldier;
    public Achievement6(string icon, string iconReward, int id, int losed, int soulReward, int idSoldier)
    {
        this.id = id;
        target = losed;
        rewardValue = soulReward;
        this.idSoldier = idSoldier;

        this.icon = icon;
        this.iconReward = iconReward;
        name = "Thành tích " + (id + 1);
        name_en = "Achievement " + (id + 1);
        description = "Thua " + target + " lần";
        description_en = "Lose " + target + " times";
    }
    public override float Progress()
    {
        return (float)GameStatic.TrackingLosed / target;
    }

    public override string ProgressText()
    {
        return GameStatic.TrackingLosed + " / " + target;
    }

    public override void Update()
    {
        if (!Locked() && GameStatic.TrackingLosed >= target)
        {
            GameStatic.UnlockAchievement(id);
        }
    }

    public override void Reward()
    {
        GameStatic.getSoldierPref(idSoldier).Soul += rewardValue;
        GameStatic.EarnAchievement(id);
    }
}
/// <summary>
/// Same diamond pattern as Achievement1, driven by GameStatic.TrackingHeroUpgrade.
/// </summary>
class Achievement7 : BaseAchievement
{
    public Achievement7(string icon, string iconReward, int id, int heroUpgraded, int diamondReward)
    {
        this.id = id;
        target = heroUpgraded;
        rewardValue = diamondReward;

        this.icon = icon;
        this.iconReward = iconReward;
        name = "Thành tích " + (id + 1);
        name_en = "Achievement " + (id + 1);
        description = "Tăng cấp anh hùng " + target + " lần";
        description_en = "Upgrade hero " + target + " times";
    }
    public override float Progress()
    {
        return (float)GameStatic.TrackingHeroUpgrade / target;
    }

    public override string ProgressText()
    {
        return GameStatic.TrackingHeroUpgrade + " / " + target;
    }

    public override void Update()
    {
        if (!Locked() && GameStatic.TrackingHeroUpgrade >= target)
        {
            GameStatic.UnlockAchievement(id);
        }
    }

    public override void Reward()
    {
        GameStatic.Diamond += rewardValue;
        GameStatic.EarnAchievement(id);
    }
}
/// <summary>
/// Unlocks on a hero's level rather than a counter, using CheckLevelHighest for Update, Progress
/// and ProgressText alike.
/// </summary>
class Achievement8 : BaseAchievement
{
    public Achievement8(string icon, string iconReward, int id, int heroLevel, int diamondReward)
    {
        this.id = id;
        target = heroLevel;
        rewardValue = diamondReward;

        this.icon = icon;
        this.iconReward = iconReward;
        name = "Thành tích " + (id + 1);
        name_en = "Achievement " + (id + 1);
        description = "Có một anh hùng cấp " + target;
        description_en = "A hero reachs level " + target;
    }
    public override float Progress()
    {
        // All or nothing: with target 10 this is 10 / 10 = 1.0 once any hero is at level 10 or
        // above, otherwise 0 / 10 = 0, so partial progress is never shown.
        return (CheckLevelHighest() ? target : 0f) / target;
    }

    public override string ProgressText()
    {
        // Matching text, either "10 / 10" or "0 / 10" for a target of 10.
        return (CheckLevelHighest() ? target : 0) + " / " + target;
    }

    public override void Update()
    {
        if (!Locked() && CheckLevelHighest())
        {
            GameStatic.UnlockAchievement(id);
        }
    }

    public override void Reward()
    {
        GameStatic.Diamond += rewardValue;
        GameStatic.EarnAchievement(id);
    }

    /// <summary>
    /// True as soon as any hero's Level reaches target. An empty HeroPrefs gives false.
    /// </summary>
    private bool CheckLevelHighest()
    {
      
        for (int i = 0; i < GameStatic.HeroPrefs.Length; i++)
        {
            if (GameStatic.HeroPrefs[i].Level >= target)
            {
                return true;
            }
        }
        return false;
    }
}
/// <summary>
/// Tracks stars through GameStatic.TrackingStarEarned. What the reward pays into depends on each
/// entry's type and idReward.
/// </summary>
class Achievement9 : BaseAchievement
{
    int type;//diamond(0),soldier(1),hero(2)
    /// <summary>
    /// Soldier or hero id used for types 1 and 2; ignored when type is 0.
    /// </summary>
    int idReward;
    public Achievement9(string icon,string iconReward, int id, int starAchive, int rewardValue,int idReward,int type)
    {
        this.id = id;
        target = starAchive;
        this.rewardValue = rewardValue;
        this.idReward = idReward;
        this.type = type;

        this.icon = icon;
        this.iconReward = iconReward;
        name = "Thành tích " + (id + 1);
        name_en = "Achievement " + (id + 1);
        description = "Nhận " + target + " sao";
        description_en = "Achive " + target + " stars";
    }
    public override float Progress()
    {
        return (float)GameStatic.TrackingStarEarned / target;
    }

    public override string ProgressText()
    {
        return GameStatic.TrackingStarEarned + " / " + target;
    }

    public override void Update()
    {
        if (!Locked() && GameStatic.TrackingStarEarned >= target)
        {
            GameStatic.UnlockAchievement(id);
        }
    }

    public override void Reward()
    {
        // A type other than 0, 1 or 2 grants nothing, yet EarnAchievement below still runs.
        if(type == 0)
        {
            GameStatic.Diamond += rewardValue;
        }else if(type == 1)
        {
            GameStatic.getSoldierPref(idReward).Soul += rewardValue;
        }else if(type == 2)
        {
            GameStatic.getHeroPref(idReward).Soul += rewardValue;
        }
        GameStatic.EarnAchievement(id);
    }
}
