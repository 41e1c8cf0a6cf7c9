using UnityEngine;

public class MinimapController : MonoBehaviour
{
    public void AddObjectBToMap(GameObject go)
    {
    }

    public void AddObjectBossToMap(GameObject go)
    {
    }

    public void RemoveObjectInMap(GameObject go)
    {
    }
}
