/*
 * Serializable save record for a seed's type, unlock, level, selected and seed integers, filled by
 * its single five-argument constructor.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class SeedPrefs
{
    public int type;
    public int unlock;
    public int level;
    public int selected;
    public int seed;
    
    public SeedPrefs(int type, int unlock, int level,int selected,int seed)
    {
        this.type = type;
        this.unlock = unlock;
        this.level = level;
        this.selected = selected;
        this.seed = seed;
    }
}
