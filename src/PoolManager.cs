using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's object pool, one list of copies per prefab. A copy is free again once it is
/// deactivated (IReusable.Destroy); handing it out resets it through IReusable.OnObjectReuse.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager instance;

    private Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
    private Dictionary<GameObject, Transform> holders = new Dictionary<GameObject, Transform>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Makes poolSize inactive copies under parent (this object when none). A prefab that already
    /// has a pool keeps it.
    /// </summary>
    public void CreatePool(GameObject prefab, int poolSize, Transform parent = null)
    {
        if (pools.ContainsKey(prefab))
        {
            return;
        }
        pools.Add(prefab, new List<GameObject>());
        holders.Add(prefab, parent != null ? parent : transform);
        for (int i = 0; i < poolSize; i++)
        {
            AddObject(prefab);
        }
    }

    /// <summary>
    /// Hands out a free copy of the prefab at the position, making one when all are in use.
    /// </summary>
    public GameObject ReuseObject(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        CreatePool(prefab, 0);
        List<GameObject> pool = pools[prefab];
        pool.RemoveAll(go => go == null);
        GameObject obj = pool.Find(go => !go.activeSelf);
        if (obj == null)
        {
            obj = AddObject(prefab);
        }
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        obj.SetActive(true);
        foreach (IReusable reusable in obj.GetComponents<IReusable>())
        {
            reusable.OnObjectReuse();
        }
        return obj;
    }

    private GameObject AddObject(GameObject prefab)
    {
        GameObject obj = Instantiate(prefab, holders[prefab]);
        obj.SetActive(false);
        pools[prefab].Add(obj);
        return obj;
    }
}
