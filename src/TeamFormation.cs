/*
 * Serializable hero and soldier formation records hold numeric IDs. The string constructors parse
 * with int.Parse, which throws on text that isn't an integer.
 */
using System;

[Serializable]
public class HeroFormation
{
    public int m_ID;
    public HeroFormation(string id) : this(int.Parse(id))
    {
    }

    public HeroFormation(int id)
    {
        m_ID = id;
    }
}

[Serializable]
public class SoldierFormation
{
    public int m_ID;
    public SoldierFormation(string id) : this(int.Parse(id))
    {
    }

    public SoldierFormation(int id)
    {
        m_ID = id;
    }
}

[Serializable]
public class TeamFormation
{
    public HeroFormation[] heroFormation;
    public SoldierFormation[] soldierFormation;
}
