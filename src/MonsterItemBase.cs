/*
 * Asset type, created from the Data/Monster Item menu, storing one monster's base combat stats,
 * ranges, speeds, skill cooldown and kill reward as plain fields.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Monster", menuName = "Data/Monster Item", order = 12)]
public class MonsterItemBase : ScriptableObject
{
    public int id;
    public int baseHp;
    public int baseAtk;
    public int baseArmor;
    public float atkRange;
    public float rangeSkill;
    public float atkSpeed;
    public float moveSpeed;
    public float cdSkill;
    public int killReward;
}
