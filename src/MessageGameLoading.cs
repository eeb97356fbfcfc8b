/*
 * Message announcing that the game is loading, created from its action type or rebuilt from JSON
 * or from a string dictionary.
 */
using System.Collections.Generic;
using PlayFab.Json;
using UnityEngine;

public class MessageGameLoading : Message
{
    public MessageGameLoading() : base(ActionType.LOADING_GAME)
    {

    }
    public MessageGameLoading(JsonObject obj) : base(obj)
    {

    }
    public MessageGameLoading(Dictionary<string, string> dic) : base(dic)
    {

    }
}
