using System;

/// <summary>
/// Serializable so Unity and JsonUtility can store and load formations.
/// </summary>
[Serializable]
public class HeroFormation
{
    public int m_ID;
    /// <summary>
    /// Only the id is kept, so a formation refers to each unit by id.
    /// </summary>
    public HeroFormation(string _mLocalID) : this(int.Parse(_mLocalID))
    {
    }

    public HeroFormation(int _mLocalID)
    {
        m_ID = _mLocalID;
    }
}

[Serializable]
public class SoldierFormation
{
    public int m_ID;
    public SoldierFormation(string _mLocalID) : this(int.Parse(_mLocalID))
    {
    }

    public SoldierFormation(int _mLocalID)
    {
        m_ID = _mLocalID;
    }
}

[Serializable]
public class TeamFormation
{
    public HeroFormation[] heroFormation;
    public SoldierFormation[] soldierFormation;
}
