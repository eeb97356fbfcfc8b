// Stand-in for Photon PUN (offline mode): the lobby a room is listed in.
public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
}
