using System.Collections.Generic;
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// Keeps the friends list (from PlayFab once its data is loaded, statuses from the chat) and the ready room party,
/// whose messages go through ChatManager:
/// - The host opens a room (AddSelfToReadyRoom(true, a new id)); InviteFriend sends that friend INVITE_GAME with the
///   room id, and the friend's AcceptInvite joins it as a guest and sends the host ACCEPT_GAME (with the guest's name,
///   level and equipment).
/// - The host, if it still hosts that room, adds the guest and answers READY_OK, whose sender the guest adds as the
///   host; otherwise it answers READY_ERROR and the guest leaves the room.
/// - A guest's SetReady sends READY_GAME / UNREADY_GAME to the host, who marks it READY_GAME / ONLINE.
/// - The host's StartGame sends LOADING_GAME to every guest; the host and each guest then start their match search.
/// - LeaveReadyRoom sends REJECT_GAME to the others in the room, who mark the sender as having left; a guest whose
///   host left becomes the room's host.
/// Every change raises UpdateStatusCallBack.
/// </summary>
public class FriendsManager : MonoBehaviour
{
    public static FriendsManager Instance;
    public static System.Action UpdateStatusCallBack;

    public List<GameFriendInfo> FriendsList;
    public List<GameFriendInfo> ReadyRoomList = new List<GameFriendInfo>();
    public bool isRoomHost;
    public string roomId;

    private MessageGame invite;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        PlayfabManager.WhenDataLoaded(LoadFriendsList);
    }

    private void OnDestroy()
    {
        PlayfabManager.OnDataLoaded -= LoadFriendsList;
    }

    private void LoadFriendsList()
    {
        PlayFabClientAPI.GetFriendsList(new GetFriendsListRequest(), a_result =>
        {
            FriendsList = a_result.Friends.ConvertAll(a_friend => new GameFriendInfo { userID = a_friend.FriendPlayFabId, userName = a_friend.TitleDisplayName });
            UpdateStatusCallBack?.Invoke();
        }, a_error => Debug.LogError(a_error.GenerateErrorReport()));
    }

    public void SetFriendStatus(string a_userID, ChatManager.UserStatus a_status)
    {
        FriendsList.Find(a_friend => a_friend.userID == a_userID).status = a_status;
        UpdateStatusCallBack?.Invoke();
    }

    /// <summary>
    /// The friends list with the online friends first, otherwise in its order.
    /// </summary>
    public List<GameFriendInfo> OnSortingByStatusFriendslist()
    {
        return FriendsList?.OrderBy(a_friend => a_friend.status == ChatManager.UserStatus.OFFLINE).ToList();
    }

    public void MarkRoomHost(bool a_isHost)
    {
        isRoomHost = a_isHost;
    }

    /// <summary>
    /// Starts the ready room list afresh with only the local player in it.
    /// </summary>
    public void AddSelfToReadyRoom(bool a_isHost, string a_roomId)
    {
        MarkRoomHost(a_isHost);
        roomId = a_roomId;
        ReadyRoomList.Clear();
        ReadyRoomList.Add(new GameFriendInfo
        {
            userID = PlayfabManager.instance.UserID,
            userName = PlayfabManager.instance.UserName,
            level = PlayerProfile.GetStat(PlayerProfile.Stats.Level),
            equip = Equipment.MakeFromPlayerPrefs(),
            isHost = a_isHost,
            status = ChatManager.UserStatus.ONLINE
        });
        UpdateStatusCallBack?.Invoke();
    }

    public void InviteFriend(string a_friendID)
    {
        ChatManager.Instance.Send(a_friendID, new MessageGame(roomId, ActionType.INVITE_GAME));
    }

    /// <summary>
    /// Joins the room of the last invite that arrived, as a guest.
    /// </summary>
    public void AcceptInvite()
    {
        AddSelfToReadyRoom(false, invite.roomIdentifierID);
        ChatManager.Instance.UpdateClientStatus(ChatManager.UserStatus.READY_GAME);
        ChatManager.Instance.Send(invite.senderID, new MessageGameAccept(roomId));
    }

    public void SetReady(bool a_isReady)
    {
        ReadyRoomList.Find(a_info => a_info.userID == PlayfabManager.instance.UserID).status = a_isReady ? ChatManager.UserStatus.READY_GAME : ChatManager.UserStatus.ONLINE;
        SendToRoom(a_isReady ? new MessageGameReady(roomId) : new MessageGameUnReady(roomId));
        UpdateStatusCallBack?.Invoke();
    }

    public void StartGame()
    {
        SendToRoom(new MessageGameLoading());
        MenuManager.instance.searchForGameScreen.StartSearch();
    }

    public void LeaveReadyRoom()
    {
        SendToRoom(new MessageGameReject());
        ReadyRoomList.Clear();
        roomId = null;
        MarkRoomHost(false);
        ChatManager.Instance.UpdateClientStatus(ChatManager.UserStatus.ONLINE);
        UpdateStatusCallBack?.Invoke();
    }

    private void SendToRoom(Message a_message)
    {
        foreach (GameFriendInfo info in ReadyRoomList.FindAll(a_info => !a_info.isLeaveRoom && a_info.userID != PlayfabManager.instance.UserID))
        {
            ChatManager.Instance.Send(info.userID, a_message);
        }
    }

    private GameFriendInfo MakeInfo(Message a_message, bool a_isHost)
    {
        return new GameFriendInfo
        {
            userID = a_message.senderID,
            userName = a_message.userName,
            level = a_message.level,
            equip = new Equipment(a_message.equip),
            isHost = a_isHost,
            status = ChatManager.UserStatus.ONLINE
        };
    }

    /// <summary>
    /// Applies a message that arrived through the chat to the ready room.
    /// </summary>
    public void OnMessage(Message a_message)
    {
        GameFriendInfo member = ReadyRoomList.Find(a_info => a_info.userID == a_message.senderID && !a_info.isLeaveRoom);
        switch (a_message.type)
        {
            case ActionType.INVITE_GAME:
                invite = (MessageGame)a_message;
                break;
            case ActionType.ACCEPT_GAME:
                bool accepted = isRoomHost && ((MessageGame)a_message).roomIdentifierID == roomId;
                ChatManager.Instance.Send(a_message.senderID, new MessageGameAcceptResult(accepted));
                if (accepted)
                {
                    ReadyRoomList.Add(MakeInfo(a_message, false));
                }
                break;
            case ActionType.READY_OK:
                ReadyRoomList.Add(MakeInfo(a_message, true));
                break;
            case ActionType.READY_ERROR:
                LeaveReadyRoom();
                break;
            case ActionType.READY_GAME when member != null:
                member.status = ChatManager.UserStatus.READY_GAME;
                break;
            case ActionType.UNREADY_GAME when member != null:
                member.status = ChatManager.UserStatus.ONLINE;
                break;
            case ActionType.REJECT_GAME when member != null:
                member.isLeaveRoom = true;
                if (member.isHost)
                {
                    // The guest whose host left takes the room over.
                    MarkRoomHost(true);
                    ReadyRoomList.Find(a_info => a_info.userID == PlayfabManager.instance.UserID).isHost = true;
                    InviteDisplayUI.instance.ChangedRoomHost();
                }
                break;
            case ActionType.LOADING_GAME:
                MenuManager.instance.searchForGameScreen.StartSearch();
                break;
        }
        UpdateStatusCallBack?.Invoke();
    }
}
