// Stand-in for Photon PUN (offline mode): who sent an RPC, when, and through which view.
public struct PhotonMessageInfo
{
	public readonly PhotonPlayer sender;
	public readonly double timestamp;
	public readonly PhotonView photonView;

	public PhotonMessageInfo(PhotonPlayer a_sender, double a_timestamp, PhotonView a_view)
	{
		sender = a_sender;
		timestamp = a_timestamp;
		photonView = a_view;
	}
}
