/*
 * Builds the fixed list of daily achievements, ids 0 to 15 in array order, and exposes that array
 * through GetDailyAchievements; their flags live in GameStatic.DailyAchievementPrefs by id.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class DailyAchievements
{
    BaseAchievementDaily[] _achievements;
    public DailyAchievements()
    {
        // For DailyAchievement5 the last argument indexes GameStatic.SeedPrefs; this list uses 0,
        // 1 and 2.
        _achievements = new BaseAchievementDaily[]{
            new DailyAchievement1("logo31","diamond",0 ,200,10),
            new DailyAchievement1("logo21","diamond",1 ,1000,25),
            new DailyAchievement2("logo10","diamond",2 ,10,10),
            new DailyAchievement2("logo37","diamond",3 ,30,25),

            new DailyAchievement3("logo11","potion",4 ,10,10),
            new DailyAchievement3("logo9","potion",5 ,30,30),
            new DailyAchievement3("logo38","potion",6 ,50,50),

            new DailyAchievement4("logo6","gold",7 ,5,1),
            new DailyAchievement4("logo4","gold",8 ,15,3),

            new DailyAchievement5("logo3","fire rune",9 ,20,10,0),
            new DailyAchievement5("logo23","water rune",10 ,100,20,1),
            new DailyAchievement5("logo2","wind rune",11 ,250,30,2),

            new DailyAchievement6("logo1","diamond",12 ,2,25),
            new DailyAchievement6("logo1","diamond",13 ,5,40),
            new DailyAchievement6("logo1","diamond",14 ,10,65),

            new DailyAchievement7("logo27","diamond",15 ,15,100)
        };
    }
    public BaseAchievementDaily[] GetDailyAchievements
    {
        get { return _achievements; }
    }

    /// <summary>
    /// Counts pref entries whose locked flag is exactly 1. It iterates
    /// GameStatic.DailyAchievementPrefs rather than _achievements, so the count follows that
    /// array's length.
    /// </summary>
    int CheckAllDailyAchievement()
    {
        int count = 0;
        for(int i = 0; i < GameStatic.DailyAchievementPrefs.Length; i++)
        {
            if(GameStatic.DailyAchievementPrefs[i].locked == 1)
            {
                count++;
            }
        }
        return count;
    }
}
