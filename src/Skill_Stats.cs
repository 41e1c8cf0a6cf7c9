/*
 * Serializable nested shapes: skills listed by id, each with an array of Stats, and each of those
 * with arrays of string-keyed float properties.
 */
using UnityEngine;
[System.Serializable]
public class Skill_Stats
{
    public Skill_Stats_Items[] skill_stats;
}

[System.Serializable]
public class Skill_Stats_Items
{
    public int id;
    public Stats[] skill_items;
}

[System.Serializable]
public class Stats
{
    public Skill_Properties[] stats;
}

[System.Serializable]
public class Skill_Properties
{
    public Skill_Property[] properties;
}

[System.Serializable]
public class Skill_Property
{
    public string key;
    public float value;
}
