/*
 * SoldierModel wraps an array of SoldierItem entries, each holding one soldier's id, name, base
 * stats, attack and movement speeds, six chance values and cost.
 */
using UnityEngine;

public class SoldierModel
{
    public SoldierItem[] soldiers;
}

[System.Serializable]
public class SoldierItem
{
    public int id;
    public string name;
    public int baseHp;
    public int baseAtk;
    public int baseArmor;
    public float atkRange;
    public float atkSpeed;
    public float moveSpeed;
    public float chanceOfAtk1;
    public float chanceOfAtk2;
    public float chanceOfAtk3;
    public float chanceOfSkill1;
    public float chanceOfSkill2;
    public float chanceOfSkill3;
    public int cost;
}
