/*
 * Data shapes for a map definition: MapMode holds normal, medium and hard float values, and
 * GroupMonster pairs a spawn time with a spawn id.
 */
using UnityEngine;

public class MapModel
{
    public string map_id;
    public int map_type;
    public MapMode map_mode;
    public int default_gold;
    public int default_hp;
    public string boss_id;
    public string group_monster;
}

[System.Serializable]
public class MapMode
{
    public float normal;
    public float medium;
    public float hard;
}

[System.Serializable]
public class GroupMonster
{
    public int time_spawn;
    public string id_spawn;
}
