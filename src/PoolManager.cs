using UnityEngine;

public class PoolManager : MonoBehaviour
{
    public static PoolManager instance;

    public void CreatePool(GameObject prefab, int poolSize, Transform parent = null)
    {
    }

    public GameObject ReuseObject(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return null;
    }
}
