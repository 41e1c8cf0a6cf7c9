using UnityEngine;

/// <summary>
/// The parts of a map prefab the battle uses: the walkable area, kept inactive until the map is
/// placed.
/// </summary>
public class MapObjects : MonoBehaviour
{
    public GameObject polyNav2D;
}
