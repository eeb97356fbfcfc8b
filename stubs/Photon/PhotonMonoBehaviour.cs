// Stand-in for Photon PUN (offline mode): Photon.MonoBehaviour, the base of networked scripts.
namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}
