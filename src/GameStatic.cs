/*
 * Holds the game's data as static fields that any script reads and writes directly. These are the
 * saved progress arrays (filled with new-game defaults the first time the class is used), the
 * lifetime and daily counters, the session choices and the running battle values. The setters of
 * Diamond, Star, CurrentGold and the camp A health raise an EventManager event on every
 * assignment, so the HUD follows any write without polling. SetWinOrLose makes the first raised
 * battle result final, and the look-up helpers either search the progress arrays by Id or index
 * them directly.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The game's state shared by every scene: the saved progress (DataManager saves and loads it), the
/// battle's running values, and the settings of the current session. The setters of the values the
/// HUD shows raise their EventManager events.
/// </summary>
public static class GameStatic
{
    /// <summary>
    /// Difficulty of a stage, compared with curStageMode.
    /// </summary>
    public static class Mode
    {
        public const int Normal = 1;
        public const int Hard = 2;
        public const int Impossible = 3;
    }

    #region Saved progress
    public static ObscuredInt DaySaved;
    public static ObscuredInt heroSelected;
    public static ObscuredInt Vip;
    public static ObscuredInt diamondIAPCount;
    public static ObscuredInt Potion;
    public static ObscuredInt vipExpire;
    public static ObscuredInt DayViking;
    public static ObscuredInt blockUser;
    public static float countInappMoney;
    public static int isLoginPVP;
    public static int rate;
    public static int coutAds;
    public static DateTime DayVIP;
    public static DateTime DayVipPurchase;

    /// <summary>
    /// Each array is built by its New method when the class is first used, in declaration order, so
    /// a new game starts from these defaults until loaded progress replaces them.
    /// </summary>
    public static StagePrefs[] StagePrefs = NewStages();
    public static HeroPrefs[] HeroPrefs = NewHeroes();
    public static SoldierPrefs[] SoldierPrefs = NewSoldiers();
    public static SkillPrefs[] SkillPrefs = NewSkills();
    public static ItemBagPrefs[] ItemBagPrefs = NewItemBag();
    public static SeedPrefs[] SeedPrefs = NewSeeds();
    public static AchievementPrefs[] AchievementPrefs = NewAchievements();
    public static DailyAchievementPrefs[] DailyAchievementPrefs = NewDailyAchievements();
    /// <summary>
    /// Fixed lengths: a tutorial index must stay below 35 and a login day below 30, or the access
    /// throws IndexOutOfRangeException.
    /// </summary>
    public static int[] Tutorials = new int[35];
    public static int[] DailyLogin = new int[30];
    public static int[] _packageSale = new int[3];
    public static int[] _valuesSale = new int[5];

    /// <summary>
    /// Plain ints with no events, so writing them updates nothing on screen by itself.
    /// </summary>
    public static int TrackingEnemiesDestroyed;
    public static int TrackingEnemiesDestroyedBySoldier;
    public static int TrackingEnemiesDestroyedByTower;
    public static int TrackingEnemiesDestroyedByHero;
    public static int TrackingTowerDestroyed;
    public static int TrackingHeroUpgrade;
    public static int TrackingStarEarned;
    public static int TrackingBossDestroyed;
    public static int TrackingGoldEarned;
    public static int TrackingCastleUpgrade;
    public static int TrackingWined;
    public static int TrackingLosed;
    public static int TrackingDailySoldierCalled;
    public static int TrackingDailyUsedItemMap;
    public static int TrackingDailyUsedSkillMap;
    public static int TrackingDailyVideoWatched;
    public static int TrackingDailyWined;
    public static int TrackingEnemiesDailyDestroyed;

    /// <summary>
    /// Backing fields of Diamond and Star; writes should go through the properties, since only
    /// those raise the currency events.
    /// </summary>
    private static ObscuredInt diamond;
    private static int star;

    public static ObscuredInt Diamond
    {
        get { return diamond; }
        set
        {
            diamond = value;
            // The event fires on every set, even when the value is unchanged, and carries the
            // ObscuredInt cast to a plain int.
            EventManager.TriggerEvent(EventID.Currency.diamond, (int)value);
        }
    }

    public static int Star
    {
        get { return star; }
        set
        {
            star = value;
            EventManager.TriggerEvent(EventID.Currency.star, value);
        }
    }
    #endregion

    #region Session
    public static EnumID.Language language = EnumID.Language.EN;
    public static ObscuredInt curStageNum;
    public static int curStageMode = Mode.Normal;
    public static bool isPVPMode;
    public static bool isArenaMode;
    public static int PVPCoin;
    public static int isRefresh;
    public static int refreshPVP;
    #endregion

    #region Battle
    public static ObscuredInt levelCampA;
    public static int Gold;
    public static float HpCampB;
    public static float CurrentHpCampB;
    /// <summary>
    /// -1 means the battle is undecided, 1 a win and 0 a loss; PlayerController stops acting as
    /// soon as this differs from -1.
    /// </summary>
    public static int IsWinOrLose = -1;

    /// <summary>
    /// Backing fields of CurrentGold and the camp A health, whose setters notify the HUD; Gold,
    /// HpCampB and CurrentHpCampB have no events.
    /// </summary>
    private static int currentGold;
    private static float hpCampA;
    private static float currentHpCampA;

    public static int CurrentGold
    {
        get { return currentGold; }
        set
        {
            currentGold = value;
            EventManager.TriggerEvent(EventID.Currency.gold, value);
        }
    }

    public static float HpCampA
    {
        get { return hpCampA; }
        set
        {
            hpCampA = value;
            EventManager.TriggerEvent(EventID.CampA.HP_CHANGED, value);
        }
    }

    public static float CurrentHpCampA
    {
        get { return currentHpCampA; }
        set
        {
            currentHpCampA = value;
            EventManager.TriggerEvent(EventID.CampA.CURRENT_HP_CHANGED, value);
        }
    }

    /// <summary>
    /// Decides the battle (1 win, 0 loss). A camp or tower that falls raises GameState.END with the
    /// result, once; the END handler itself passes false when it turns the result around.
    /// </summary>
    public static void SetWinOrLose(int type, bool raiseEvent = true)
    {
        // Only the first raised result counts: if camp A falls (0) and a tower falls later (1),
        // the second call returns here and the battle stays lost.
        if (raiseEvent && IsWinOrLose != -1)
        {
            return;
        }
        // With raiseEvent false the result is overwritten whatever it was, and no END event
        // follows.
        IsWinOrLose = type;
        if (raiseEvent)
        {
            EventManager.TriggerEvent(EventID.GameState.END, type);
        }
    }
    #endregion

    #region Look-ups
    public static HeroPrefs getHeroPref(int id)
    {
        // Matches on the hero's Id cast to int, e.g. 90003 for the third hero; Array.Find returns
        // the type's default (null for a reference type) when no entry matches.
        return Array.Find(HeroPrefs, h => (int)h.Id == id);
    }

    public static SoldierPrefs getSoldierPref(int id)
    {
        return Array.Find(SoldierPrefs, s => s.Id == id);
    }

    public static SeedPrefs GetSeedPrefSelected()
    {
        // The first rune that is both unlocked and selected; with none, Array.Find returns the
        // default value.
        return Array.Find(SeedPrefs, s => s.unlock == 1 && s.selected == 1);
    }

    public static void UnlockAchievement(int id)
    {
        // id is an index into the 50 achievements (0-49), not an Id field; a larger id throws
        // IndexOutOfRangeException.
        AchievementPrefs[id].locked = 1;
    }

    public static void EarnAchievement(int id)
    {
        AchievementPrefs[id].earned = 1;
    }

    public static void UnlockDailyAchievement(int id)
    {
        // Likewise an index into the 16 daily achievements, 0-15.
        DailyAchievementPrefs[id].locked = 1;
    }

    public static void EarnDailyAchievement(int id)
    {
        DailyAchievementPrefs[id].earned = 1;
    }
    #endregion

    #region Defaults of a new game
    /// <summary>
    /// Sixty stages and the one after the last, which the map shows as coming soon; only the first is open.
    /// </summary>
    private static StagePrefs[] NewStages()
    {
        // Index 60 is the extra stage after the last; each stage's first argument is its own
        // index, and only index 0 gets 1 as its second argument.
        var stages = new StagePrefs[61];
        for (int i = 0; i < stages.Length; i++)
        {
            stages[i] = new StagePrefs(i, i == 0 ? 1 : 0, 0, 0);
        }
        return stages;
    }

    /// <summary>
    /// The seven heroes 90001-90007; the first is owned.
    /// </summary>
    private static HeroPrefs[] NewHeroes()
    {
        var heroes = new HeroPrefs[7];
        for (int i = 0; i < heroes.Length; i++)
        {
            // Ids are the enum value ID_90001 plus the index, so index 6 gives the seventh id;
            // only index 0 gets 1 as its second argument.
            heroes[i] = new HeroPrefs(EnumID.PlayerID.ID_90001 + i, i == 0 ? 1 : 0, 1, 0, 0);
        }
        return heroes;
    }

    /// <summary>
    /// The fifteen soldiers of the three nations in the order of the soldier screen, their type being
    /// the castle level that opens them (1-5), then the other units of EnumID.SoldierID with type 0.
    /// None of the fifteen is owned.
    /// </summary>
    private static SoldierPrefs[] NewSoldiers()
    {
        string[] names =
        {
            "Swordsman", "Guardian", "Crossbowman", "Lancer", "Berserker", "Hunter", "Spearman", "Druid",
            "Treant Caller", "Shaman", "Storm Caller", "Light Mage", "Monk", "Fire Warrior", "Flame Golem"
        };
        var soldiers = new System.Collections.Generic.List<SoldierPrefs>();
        for (int i = 0; i < names.Length; i++)
        {
            // Five soldiers per nation: the nation is i / 5 and the place within it is i % 5, so i
            // = 7 gives 61001 + 1000 + 2 = 62003 with type 3, and i = 14 gives 63005 with type 5.
            int id = 61001 + i / 5 * 1000 + i % 5;
            soldiers.Add(new SoldierPrefs(id, names[i], i % 5 + 1, 0, 1, 0));
        }
        // Adds each remaining EnumID.SoldierID value; the Exists check skips values equal to one
        // of the fifteen ids, so no Id appears twice.
        foreach (EnumID.SoldierID id in Enum.GetValues(typeof(EnumID.SoldierID)))
        {
            if (!soldiers.Exists(s => s.Id == (int)id))
            {
                // The enum member's name serves as the unit's name; these entries differ from the
                // fifteen in their type (0) and fourth argument (1).
                soldiers.Add(new SoldierPrefs((int)id, id.ToString(), 0, 1, 1, 0));
            }
        }
        return soldiers.ToArray();
    }

    private static SkillPrefs[] NewSkills()
    {
        var skills = new SkillPrefs[4];
        for (int i = 0; i < skills.Length; i++)
        {
            skills[i] = new SkillPrefs(0, 0, 0);
        }
        return skills;
    }

    private static ItemBagPrefs[] NewItemBag()
    {
        var items = new ItemBagPrefs[6];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = new ItemBagPrefs(0);
        }
        return items;
    }

    /// <summary>
    /// The fire, water and wind runes.
    /// </summary>
    private static SeedPrefs[] NewSeeds()
    {
        var seeds = new SeedPrefs[3];
        for (int i = 0; i < seeds.Length; i++)
        {
            // Each rune's first argument is its index, 0-2, and the rest are zeros.
            seeds[i] = new SeedPrefs(i, 0, 0, 0, 0);
        }
        return seeds;
    }

    private static AchievementPrefs[] NewAchievements()
    {
        // Fifty entries, indexed 0-49 by UnlockAchievement and EarnAchievement.
        var achievements = new AchievementPrefs[50];
        for (int i = 0; i < achievements.Length; i++)
        {
            achievements[i] = new AchievementPrefs(0, 0);
        }
        return achievements;
    }

    public static DailyAchievementPrefs[] NewDailyAchievements()
    {
        // Sixteen entries, indexed 0-15 by the daily unlock and earn helpers; being public, it can
        // also build a fresh set for DailyAchievementPrefs.
        var achievements = new DailyAchievementPrefs[16];
        for (int i = 0; i < achievements.Length; i++)
        {
            achievements[i] = new DailyAchievementPrefs(0, 0);
        }
        return achievements;
    }
    #endregion
}
