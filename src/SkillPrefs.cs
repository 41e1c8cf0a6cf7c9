/*
 * Serializable save record of a skill's unlock, level and selected values, kept as plain ints in
 * public fields.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class SkillPrefs
{
    public int unlock;
    public int level;
    public int selected;

    public SkillPrefs()
    {
    }

    public SkillPrefs(int _unlock, int _level, int _selected)
    {
        Unlock = _unlock;
        Level = _level;
        Selected = _selected;
    }

    /// <summary>
    /// Unlock is typed ObscuredInt while its field is int, so each get and set converts implicitly
    /// between them.
    /// </summary>
    public ObscuredInt Unlock
    {
        get => unlock;
        set => unlock = value;
    }

    public int Level
    {
        get => level;
        set => level = value;
    }

    public int Selected
    {
        get => selected;
        set => selected = value;
    }

    public override string ToString()
    {
        return $"Unlock={Unlock}\n Level={Level}";
    }
}
