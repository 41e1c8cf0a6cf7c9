/*
 * Level asset that names a map, its type and a boss; enemies is a list of wave groups, each a list
 * of enemy id and count entries.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(fileName = "Level", menuName = "Data/Level Item", order = 13)]
public class LevelItemBase : ScriptableObject
{
    public string mapID;
    public int mapType;
    public string bossID;
    public List<WaveGroup> enemies;
}

[System.Serializable]
public class WaveGroup
{
    public List<WaveItem> waveGroup;
}

[System.Serializable]
public class WaveItem
{
    public string id;
    /// <summary>
    /// How many of the enemy with this id the wave includes.
    /// </summary>
    public int num;
}
