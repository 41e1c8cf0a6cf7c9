/// <summary>
/// Counts earned entries in GameStatic.DailyAchievementPrefs, which may include this achievement's
/// own entry once it is earned.
/// </summary>
internal class DailyAchievement7 : BaseAchievementDaily
{
    public DailyAchievement7(string icon, string iconReward, int id, int questComplete, int rewardValue)
    {
        this.id = id;
        this.rewardValue = rewardValue;
        this.target = questComplete;
        this.icon = icon;
        this.iconReward = iconReward;
        this.name_vn = "Thành tích " + (id + 1);
        this.name_en = "Achievement " + (id + 1);
        this.desc_vn = "Hoàn thành tất cả nhiệm vụ hàng ngày";
        this.desc_en = "Complete all daily missions";
    }

    public override float Progress()
    {
        // The cast keeps the division from truncating: 7 of 15 gives 0.4667, not 0. A zero target
        // gives infinity or NaN.
        return (float)this.CountEarnedDailyAchievements() / this.target;
    }

    public override string ProgressText()
    {
        return this.CountEarnedDailyAchievements() + " / " + this.target;
    }

    public override void Update()
    {
        if (Locked())
        {
            return;
        }
        // The unlock threshold is the fixed 15, not this.target, so progress can read under 1 while
        // already unlocked, or pass 1 while still locked.
        if (this.CountEarnedDailyAchievements() < 15)
        {
            this.Progress();
            this.ProgressText();
            return;
        }
        GameStatic.UnlockDailyAchievement(this.id);
    }

    public override void Reward()
    {
        // Diamonds are added before the earn call, and nothing shown stops a second claim from
        // paying again.
        GameStatic.Diamond = GameStatic.Diamond + this.rewardValue;
        GameStatic.EarnDailyAchievement(this.id);
    }

    private int CountEarnedDailyAchievements()
    {
        int earnedCount = 0;
        for (int i = 0; i < GameStatic.DailyAchievementPrefs.Length; i++)
        {
            if (GameStatic.DailyAchievementPrefs[i].earned == 1)
            {
                earnedCount++;
            }
        }
        return earnedCount;
    }
}
