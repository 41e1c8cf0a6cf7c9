/*
 * Monster asset holding fixed hp, defence, an attack range given by atkMin and atkMax, ray
 * distance, speed, attack interval, kill reward and three attack and three skill chances.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Monster", menuName = "Data/Monster", order = 2)]
public class ScriptableMonsterBase : ScriptableObject
{
    public int hp;
    public int def;
    public int atkMin;
    public int atkMax;
    public float rayDistance;
    public float moveSpeed;
    public float atkInterval;
    public int killReward;
    public float chanceOfAtk1;
    public float chanceOfAtk2;
    public float chanceOfAtk3;
    public float chanceOfSkill1;
    public float chanceOfSkill2;
    public float chanceOfSkill3;
}
