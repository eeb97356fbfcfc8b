/*
 * Message that asks for user status, built from its action type or read back from JSON or from a
 * string dictionary.
 */
using System.Collections.Generic;
using PlayFab.Json;
using UnityEngine;

public class MessageChatGetUserStatus : Message
{
    public MessageChatGetUserStatus() : base(ActionType.GET_USER_STATUS)
    {

    }
    public MessageChatGetUserStatus(JsonObject obj) : base(obj)
    {

    }
    public MessageChatGetUserStatus(Dictionary<string, string> dic) : base(dic)
    {

    }
}
