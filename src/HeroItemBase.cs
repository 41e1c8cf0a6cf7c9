/*
 * Asset type, created from the Data/Hero asset menu, that stores one hero's base stats, growth
 * ratios, ranges, speeds, three attack chances, level cap and soul price as plain Inspector fields
 * with no logic.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Hero", menuName = "Data/Hero", order = 11)]
public class HeroItemBase : ScriptableObject
{
    public int id;
    public string m_name;
    public int baseHp;
    public int baseAtk;
    public int baseArmor;
    public float baseHpRatio;
    public float baseAtkRatio;
    public float atkRange;
    public float rangeSkill;
    public float atkSpeed;
    public float moveSpeed;
    public float lookRange;
    public float chanceOfAtk1;
    public float chanceOfAtk2;
    public float chanceOfAtk3;
    public int maxLevel;
    public int diamondToSoulPrice;
}
