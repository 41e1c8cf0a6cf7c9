/*
 * Serializable save record for one hero holding id, unlock, soul, level and skill in public m_
 * fields that the properties read and write directly.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroPrefs
{
    public EnumID.PlayerID m_id;
    public int m_unlock;
    public int m_soul;
    public int m_level;
    public int m_skill;

    public HeroPrefs()
    {

    }
    
    /// <summary>
    /// The parameter order (unlock, level, skill, soul) differs from the field declaration order.
    /// </summary>
    public HeroPrefs(EnumID.PlayerID id, int unlock, int level, int skill, int soul)
    {
        Id = id;
        Unlock = unlock;
        Level = level;
        Skill = skill;
        Soul = soul;
    }

    public EnumID.PlayerID Id
    {
        get => m_id;
        set => m_id = value;
    }

    public int Unlock
    {
        get => m_unlock;
        set => m_unlock = value;
    }

    public int Level
    {
        get => m_level;
        set => m_level = value;
    }

    public int Skill
    {
        get => m_skill;
        set => m_skill = value;
    }
    
    public int Soul
    {
        get => m_soul;
        set => m_soul = value;
    }

    /// <summary>
    /// Prints id, unlock, level and soul on separate lines; skill is not included.
    /// </summary>
    public override string ToString()
    {
        return $" id={Id}\n unlock={Unlock}\n level={Level}\n soul={Soul}";
    }
}
