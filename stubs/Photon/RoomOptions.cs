// Stand-in for Photon PUN (offline mode): the options of a new room.
using ExitGames.Client.Photon;

public class RoomOptions
{
	public byte MaxPlayers;
	public Hashtable CustomRoomProperties;
}
