/*
 * Serializable save record for one soldier: id, name, type, unlock, soul and level in public m_
 * fields, each wrapped by a property that reads or writes it directly.
 */
using System;
using UnityEngine;

[Serializable]
public class SoldierPrefs
{
    public int m_id;
    public string m_name;
    public int m_type;
    public int m_unlock;
    public int m_soul;
    public int m_level;

    public SoldierPrefs()
    {
    }

    /// <summary>
    /// Arguments go through the properties, and level comes before soul here, unlike the field
    /// order.
    /// </summary>
    public SoldierPrefs(int id, string name, int type, int unlock, int level, int soul)
    {
        Id = id;
        Name = name;
        Type = type;
        Unlock = unlock;
        Level = level;
        Soul = soul;
    }

    public int Id
    {
        get => m_id;
        set => m_id = value;
    }

    public string Name
    {
        get => m_name;
        set => m_name = value;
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

    public int Soul
    {
        get => m_soul;
        set => m_soul = value;
    }

    public int Type
    {
        get => m_type;
        set => m_type = value;
    }

    /// <summary>
    /// Output lists id, unlock, level and soul; name and type are left out.
    /// </summary>
    public override string ToString()
    {
        return $" id={Id}\n unlock={Unlock}\n level={Level}\n soul={Soul}";
    }
}
