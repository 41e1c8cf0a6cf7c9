/*
 * Defines a serializable name/value pair, and an asset type that holds a list of those pairs for
 * one skill.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class HeroSkillStatsItem
{
    public string name;
    public float value;
}
[CreateAssetMenu(fileName = "Stats_Skill", menuName = "Data/Player/Stats Skill 5/90001", order = 0)]
public class HeroSkillStatsBase : ScriptableObject
{
    /// <summary>
    /// Each entry pairs a name with a float value.
    /// </summary>
    public List<HeroSkillStatsItem> listItem;
}
