using UnityEngine;
using ExitGames.Client.Photon;

/// <summary>
/// Searches for a match of the chosen game mode. With Photon offline the room is made locally and the
/// mode travels in the room's custom properties.
/// </summary>
public class SearchForGameScreen : MonoBehaviour
{
    private const string GameModePropertyKey = "gm";

    private GameModeManager.GameMode gameMode;

    public void SetGameMode(GameModeManager.GameMode a_gameMode)
    {
        gameMode = a_gameMode;
    }

    public void StartSearch()
    {
        PhotonNetwork.offlineMode = true;
        RoomOptions roomOptions = new RoomOptions();
        roomOptions.CustomRoomProperties = new Hashtable { { GameModePropertyKey, (int)gameMode } };
        PhotonNetwork.CreateRoom(System.Guid.NewGuid().ToString(), roomOptions, TypedLobby.Default);
        // The mode is taken from the room, as a client joining someone else's room would.
        GameModeManager.instance.gameMode = (GameModeManager.GameMode)(int)PhotonNetwork.room.CustomProperties[GameModePropertyKey];
    }
}
