/// <summary>
/// What a chat message asks for; each value is carried by one Message class.
/// </summary>
public enum ActionType
{
    GET_USER_STATUS,
    ACCEPT_FRIEND,
    REJECT_FRIEND,
    REMOVE_FRIEND,
    REQUEST_FRIEND,
    UNLOCK_5v5,
    INVITE_GAME,
    ACCEPT_GAME,
    READY_OK,
    READY_ERROR,
    LOADING_GAME,
    READY_GAME,
    REJECT_GAME,
    UNREADY_GAME
}
