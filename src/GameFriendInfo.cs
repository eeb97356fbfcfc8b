/// <summary>
/// A friend in the friends list, or a player in the ready room.
/// </summary>
public class GameFriendInfo
{
    public string userID;
    public string userName;
    public int level;
    public Equipment equip;
    public bool isHost;
    public ChatManager.UserStatus status;
    public bool isLeaveRoom;
}
