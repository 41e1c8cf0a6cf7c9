// Stand-in for Photon PUN 1's PhotonExtensions: GameObject.GetPhotonView().
using UnityEngine;

public static class PhotonExtensions
{
    public static PhotonView GetPhotonView(this GameObject go)
    {
        return go.GetComponent<PhotonView>();
    }
}
