using Chat;
using PlayFab.Json;
using UnityEngine;

/// <summary>
/// Keeps the player's chat connection under their PlayFab id once PlayFab data is loaded: sets the player's status,
/// hears the friends' statuses, and carries the party messages, each sent as the JSON of its ToDictionary() and
/// turned back into the Message class of its type on arrival, for FriendsManager.
/// </summary>
public class ChatManager : MonoBehaviour, IChatClientListener
{
    public static ChatManager Instance;

    /// <summary>
    /// Sent over the chat as ints; OFFLINE (0) is what the chat reports for a user who is not connected.
    /// </summary>
    public enum UserStatus
    {
        OFFLINE,
        ONLINE,
        READY_GAME
    }

    private ChatClient client;
    private UserStatus status = UserStatus.ONLINE;

    private void Awake()
    {
        Instance = this;
        client = new ChatClient(this);
    }

    private void Start()
    {
        PlayfabManager.WhenDataLoaded(Connect);
    }

    private void Update()
    {
        client.Service();
    }

    private void OnDestroy()
    {
        PlayfabManager.OnDataLoaded -= Connect;
        client.Disconnect();
    }

    private void Connect()
    {
        client.Connect(PlayfabManager.instance.UserID);
    }

    /// <summary>
    /// Keeps the status, so that a connection made later sets it too.
    /// </summary>
    public void UpdateClientStatus(UserStatus a_status)
    {
        status = a_status;
        if (client.CanChat)
        {
            client.SetOnlineStatus((int)a_status);
        }
    }

    public bool IsChatOnline()
    {
        return client.CanChat;
    }

    public void Reconnect()
    {
        client.Disconnect();
        Connect();
    }

    public void Send(string a_targetID, Message a_message)
    {
        client.SendPrivateMessage(a_targetID, PlayFabSimpleJson.SerializeObject(a_message.ToDictionary()));
    }

    public void OnConnected()
    {
        client.AddFriends(FriendsManager.Instance.FriendsList.ConvertAll(a_friend => a_friend.userID).ToArray());
        client.SetOnlineStatus((int)status);
        FriendsManager.UpdateStatusCallBack?.Invoke();
    }

    public void OnDisconnected()
    {
        FriendsManager.UpdateStatusCallBack?.Invoke();
    }

    public void OnPrivateMessage(string a_sender, string a_message)
    {
        JsonObject obj = PlayFabSimpleJson.DeserializeObject<JsonObject>(a_message);
        FriendsManager.Instance.OnMessage(Helpers.ParseEnum<ActionType>(System.Convert.ToString(obj[MessageKey.type])) switch
        {
            ActionType.GET_USER_STATUS => new MessageChatGetUserStatus(obj),
            ActionType.ACCEPT_FRIEND => new MessageFriendAccept(obj),
            ActionType.REJECT_FRIEND => new MessageFriendReject(obj),
            ActionType.REMOVE_FRIEND => new MessageFriendRemove(obj),
            ActionType.REQUEST_FRIEND => new MessageFriendRequest(obj),
            ActionType.UNLOCK_5v5 => new MessageFriendUnlock5v5(obj),
            ActionType.INVITE_GAME => new MessageGame(obj),
            ActionType.ACCEPT_GAME => new MessageGameAccept(obj),
            ActionType.READY_OK or ActionType.READY_ERROR => new MessageGameAcceptResult(obj),
            ActionType.LOADING_GAME => new MessageGameLoading(obj),
            ActionType.READY_GAME => new MessageGameReady(obj),
            ActionType.REJECT_GAME => new MessageGameReject(obj),
            ActionType.UNREADY_GAME => new MessageGameUnReady(obj)
        });
    }

    public void OnStatusUpdate(string a_user, int a_status)
    {
        FriendsManager.Instance.SetFriendStatus(a_user, (UserStatus)a_status);
    }
}
