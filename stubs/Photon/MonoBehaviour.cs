// Stand-in for Photon PUN 1's Photon.MonoBehaviour: a MonoBehaviour that finds its PhotonView.
namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// The PhotonView on this GameObject, or null.
        /// </summary>
        public PhotonView photonView
        {
            get { return GetComponent<PhotonView>(); }
        }
    }
}
