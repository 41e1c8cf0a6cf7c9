/*
 * Builds the fixed catalogue of fifty long-term achievements once, in the constructor, and hands
 * that array to callers through GetAchievements. Each entry is one of nine BaseAchievement
 * subclasses. They differ only in which GameStatic value they compare against their target and in
 * what they grant on Reward. Progress and unlock state are not held here: each entry reads and
 * writes GameStatic by its id, so a new entry's id must match a slot in
 * GameStatic.AchievementPrefs.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class Achievements
{
    /// <summary>
    /// Ids run 0 to 49 in array order, so _achievements[i].Id equals i; inserting an entry out of
    /// sequence breaks that match.
    /// </summary>
    BaseAchievement[] _achievements;
    public Achievements()
    {
        // Common arguments are icon, iconReward, id, target and reward amount. Achievement5 and
        // Achievement6 add the hero or soldier id whose Soul is raised. Achievement9 adds idReward
        // and a type selecting diamonds (0), soldier Soul (1) or hero Soul (2); idReward is passed
        // as 0 and unused for type 0.
        _achievements = new BaseAchievement[]{
            new Achievement1("logo42","diamond",0 ,10,5),
            new Achievement1("logo26","diamond",1 ,500,15),
            new Achievement1("logo26","diamond",2 ,2000,40),
            new Achievement1("logo21","diamond",3 ,5000,60),
            new Achievement1("logo25","diamond",4 ,10000,100),
             new Achievement2("logo8","diamond",5 ,5,10),
            new Achievement2("logo31","diamond",6 ,20,30),
            new Achievement2("logo42","diamond",7 ,50,50),
            new Achievement3("logo20","diamond",8 ,5000,10),
            new Achievement3("logo22","diamond",9 ,15000,35),
            new Achievement3("logo20","diamond",10, 50000,50),
            new Achievement4("logo32","diamond",11 ,20,20),
            new Achievement4("logo35","diamond",12, 50,50),
            new Achievement4("logo41","diamond",13, 100,70),
             new Achievement5("logo30","90003",14, 20,5,90003),
            new Achievement5("logo28","90005",15, 50,5,90005),
            new Achievement5("logo16","90006",16, 100,5,90006),
            new Achievement5("logo17","90002",17, 200,5,90002),
            new Achievement5("logo37","90004",18, 500,5,90004),
             new Achievement6("logo26","61002",19, 5,150,61002),
            new Achievement6("logo18","62002",20, 15,250,62002),
            new Achievement6("logo19","63003",21, 30,350,63003),
            new Achievement6("logo36","61004",22, 50,550,61004),
            new Achievement6("logo12","62005",23, 100,850,62005),
             new Achievement7("logo17","diamond",24, 1,5),
            new Achievement7("logo40","diamond",25, 10,20),
            new Achievement7("logo39","diamond",26, 15,35),
            new Achievement7("logo37","diamond",27, 35,50),
            new Achievement7("logo16","diamond",28, 50,85),
            new Achievement7("logo17","diamond",29, 75,120),
            new Achievement9("logo34","diamond",30 ,1,10,0,0),
            new Achievement9("logo34","61001",31, 5,95,61001,1),
            new Achievement9("logo33","diamond",32 ,10,20,0,0),
            new Achievement9("logo31","61002",33, 17,135,61002,1),
            new Achievement9("logo6","62002",34, 19,135,62002,1),
            new Achievement9("logo9","63001",35, 21,155,63001,1),
            new Achievement9("logo3","62003",36, 25,200,62003,1),
            new Achievement9("logo37","63002",37, 35,105,63002,1),
            new Achievement9("logo32","90003",38, 40,8,90003,2),
            new Achievement9("logo2","61004",39, 55,380,61004,1),
            new Achievement9("logo38","62003",40, 70,600,62003,1),
            new Achievement9("logo9","63003",41, 95,760,63003,1),
            new Achievement9("logo36","diamond",42, 100,35,0,0),
            new Achievement9("logo29","61005",43, 135,1350,61005,1),
            new Achievement9("logo3","90002",44, 160,20,90002,2),
            new Achievement8("logo13","diamond",45, 10,20),
            new Achievement8("logo14","diamond",46, 20,50),
            new Achievement8("logo10","diamond",47, 30,80),
            new Achievement8("logo3","diamond",48, 40,110),
            new Achievement8("logo24","diamond",49, 50,150),
        };
    }
    /// <summary>
    /// Returns the internal array itself, so a caller that writes into it changes the catalogue
    /// seen by every other caller.
    /// </summary>
    public BaseAchievement[] GetAchievements
    {
        get { return _achievements; }
    }
}
