/*
 * Nested serializable records for hero data: GameData holds a HeroData under game, which holds an
 * array of HeroItem entries, each with its stat fields and a skill array of HeroSkillStatsItem
 * name/value pairs.
 */
using System;

[Serializable]
public class GameData
{
    public HeroData game;
}
[Serializable]
public class HeroData
{
    public HeroItem[] hero;
}
[Serializable]
public class HeroItem
{
    public int id;
    public string name;
    public int baseHp;
    public int baseDef;
    public float baseAs;
    public int baseAtkMin;
    public int baseAtkMax;
    public float moveSpeed;
    public float atkRange;
    public float lookRange;
    public float chanceOfAtk1;
    public float chanceOfAtk2;
    public float chanceOfAtk3;
    public int levelMax;
    public HeroSkillStatsItem[] skill;
}
