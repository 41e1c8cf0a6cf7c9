/*
 * Serializable record holding locked and earned integers for a daily achievement, shaped the same
 * as AchievementPrefs, with a two-line ToString.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class DailyAchievementPrefs 
{
    public int locked;
    public int earned;
    
    public DailyAchievementPrefs()
    {

    }

    public DailyAchievementPrefs(int locked, int earned)
    {
        this.locked = locked;
        this.earned = earned;
    }
    
    public override string ToString()
    {
        return $"Locked={locked}\n Earned={earned}";
    }
}
