using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marks the enemy units on the minimap: one pooled icon per monster or boss, moved each frame to
/// the unit's place as the viewport camera sees the map.
/// </summary>
public class MinimapController : MonoBehaviour
{
    [SerializeField] private GameObject iconMonster;
    [SerializeField] private GameObject iconBoss;

    private CameraManager cameraManager;
    private Dictionary<GameObject, GameObject> icons = new Dictionary<GameObject, GameObject>();

    void Start()
    {
        cameraManager = Camera.main.GetComponent<CameraManager>();
        PoolManager.instance.CreatePool(iconMonster, 10, transform);
        PoolManager.instance.CreatePool(iconBoss, 1, transform);
    }

    public void AddObjectBToMap(GameObject go)
    {
        AddIcon(go, iconMonster);
    }

    public void AddObjectBossToMap(GameObject go)
    {
        AddIcon(go, iconBoss);
    }

    public void RemoveObjectInMap(GameObject go)
    {
        GameObject icon;
        if (icons.TryGetValue(go, out icon))
        {
            icon.SetActive(false);
            icons.Remove(go);
        }
    }

    /// <summary>
    /// A unit that comes back from the pool gets a fresh icon.
    /// </summary>
    void AddIcon(GameObject go, GameObject prefab)
    {
        RemoveObjectInMap(go);
        icons.Add(go, PoolManager.instance.ReuseObject(prefab, transform.position, Quaternion.identity));
    }

    /// <summary>
    /// Viewport x 0..1 spans the minimap's width from miniCenterLeft, as the camera frame does;
    /// viewport y 0..1 spans miniLowerLeft to miniUpperRight.
    /// </summary>
    void LateUpdate()
    {
        foreach (KeyValuePair<GameObject, GameObject> pair in icons)
        {
            Vector3 pos = cameraManager.viewportCamera.WorldToViewportPoint(pair.Key.transform.position);
            pair.Value.transform.position = new Vector3(pos.x * cameraManager.miniWidth + cameraManager.miniCenterLeft.position.x,
                Mathf.Lerp(cameraManager.miniLowerLeft.position.y, cameraManager.miniUpperRight.position.y, pos.y), 0f);
        }
    }
}
