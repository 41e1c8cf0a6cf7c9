/*
 * Serializable pair of integer counters for an achievement's locked and earned state, with a
 * two-line ToString for display.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class AchievementPrefs
{
    public int locked;
    public int earned;

    public AchievementPrefs()
    {

    }

    public AchievementPrefs(int locked, int earned)
    {
        this.locked = locked;
        this.earned = earned;
    }

    public override string ToString()
    {
        return $"Locked={locked}\n Earned={earned}";
    }
}
