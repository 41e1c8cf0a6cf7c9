using UnityEngine;

public class MapObjects : MonoBehaviour
{
    public GameObject polyNav2D;
}
