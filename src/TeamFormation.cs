using System;

/// <summary>
/// Serializable so Unity and JsonUtility can store and load formations.
/// </summary>
[Serializable]
public class HeroFormation
{
    public string m_id;
    /// <summary>
    /// Only the id is kept, so a formation refers to each unit by id.
    /// </summary>
    public HeroFormation(string _mLocalID)
    {
        m_id = _mLocalID;
    }
}

[Serializable]
public class SoldierFormation
{
    public string m_id;
    public SoldierFormation(string _mLocalID)
    {
        m_id = _mLocalID;
    }
}

[Serializable]
public class TeamFormation
{
    public HeroFormation[] heroFormation;
    public SoldierFormation[] soldierFormation;
}
