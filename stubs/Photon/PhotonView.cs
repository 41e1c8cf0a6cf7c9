// Stand-in for Photon PUN 1's PhotonView: a network id; offline, every view is this client's own.
using UnityEngine;

public class PhotonView : MonoBehaviour
{
    public int viewID;

    /// <summary>
    /// Offline every view belongs to this client.
    /// </summary>
    public bool isMine
    {
        get { return true; }
    }

    /// <summary>
    /// The view with the given id among the scene's objects, active or not, or null.
    /// </summary>
    public static PhotonView Find(int viewID)
    {
        foreach (GameObject go in StandIn.Engine.SceneObjects())
        {
            foreach (PhotonView view in go.GetComponents<PhotonView>())
            {
                if (view.viewID == viewID)
                {
                    return view;
                }
            }
        }
        return null;
    }
}
