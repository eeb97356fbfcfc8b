// Stand-in for Photon PUN (offline mode): a player in the room; offline there is only the local one.
public class PhotonPlayer
{
	public readonly int ID;
	public readonly bool IsLocal;
	public string NickName;

	public PhotonPlayer(bool a_isLocal, int a_id, string a_nickName)
	{
		IsLocal = a_isLocal;
		ID = a_id;
		NickName = a_nickName;
	}
}
