/*
 * Message that rejects a game invitation, created from its action type or rebuilt from JSON or
 * from a string dictionary.
 */
using System.Collections.Generic;
using PlayFab.Json;
using UnityEngine;

public class MessageGameReject : Message
{
    public MessageGameReject() : base(ActionType.REJECT_GAME)
    {

    }
    public MessageGameReject(JsonObject obj) : base(obj)
    {

    }
    public MessageGameReject(Dictionary<string, string> dic) : base(dic)
    {

    }
}
