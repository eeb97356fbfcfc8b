/*
 * Reply to a game accept: true becomes READY_OK and false becomes READY_ERROR, and it can also be
 * rebuilt from JSON or from a dictionary.
 */
using System.Collections.Generic;
using PlayFab.Json;
using UnityEngine;

public class MessageGameAcceptResult : Message
{
    public MessageGameAcceptResult(bool result) : base(result ? ActionType.READY_OK : ActionType.READY_ERROR)
    {

    }
    public MessageGameAcceptResult(JsonObject obj) : base(obj)
    {

    }
    public MessageGameAcceptResult(Dictionary<string, string> dic) : base(dic)
    {

    }
}
