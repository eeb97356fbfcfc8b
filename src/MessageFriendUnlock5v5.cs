/*
 * Message carrying the UNLOCK_5v5 action, created from its action type or rebuilt from JSON or
 * from a string dictionary.
 */
using System.Collections.Generic;
using PlayFab.Json;
using UnityEngine;

public class MessageFriendUnlock5v5 : Message
{
    public MessageFriendUnlock5v5() : base(ActionType.UNLOCK_5v5)
    {
    }
    public MessageFriendUnlock5v5(JsonObject obj) : base(obj)
    {

    }
    public MessageFriendUnlock5v5(Dictionary<string, string> dic) : base(dic)
    {

    }
}
