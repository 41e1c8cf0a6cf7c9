// Stand-in for Photon PUN 1's PhotonNetwork, offline: Instantiate copies a Resources prefab locally.
using UnityEngine;

public static class PhotonNetwork
{
    private const int FirstViewID = 1001;
    private static int nextViewID = FirstViewID;

    static PhotonNetwork()
    {
        StandIn.Engine.Resetting += () => nextViewID = FirstViewID;
    }

    /// <summary>
    /// Copies the prefab Resources/<paramref name="prefabName"/> at the given place and gives each PhotonView
    /// on the copy a fresh viewID (1001, 1002 ...). The group is ignored.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        GameObject copy = Object.Instantiate(Resources.Load<GameObject>(prefabName), position, rotation);
        foreach (PhotonView view in copy.GetComponentsInChildren<PhotonView>(true))
        {
            view.viewID = nextViewID++;
        }
        return copy;
    }

    public static void Destroy(GameObject targetGo)
    {
        Object.Destroy(targetGo);
    }
}
