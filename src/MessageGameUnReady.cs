/*
 * Clears the player's ready state in the room with the given identifier. The room id is written
 * under MessageKey.roomIdentifierID, and both reading constructors leave it empty when that key is
 * absent.
 */
using System.Collections.Generic;
using PlayFab.Json;
using UnityEngine;

public class MessageGameUnReady : Message
{
    public string roomIdentifierID = string.Empty;

    public MessageGameUnReady(string _roomIdentifierID) : base(ActionType.UNREADY_GAME)
    {
        roomIdentifierID = _roomIdentifierID;
    }
    public MessageGameUnReady(JsonObject obj) : base(obj)
    {
        if (obj.ContainsKey(MessageKey.roomIdentifierID))
        {
            roomIdentifierID = obj[MessageKey.roomIdentifierID] as string;
        }
    }
    public MessageGameUnReady(Dictionary<string, string> dic) : base(dic)
    {
        if (dic.ContainsKey(MessageKey.roomIdentifierID))
        {
            roomIdentifierID = dic[MessageKey.roomIdentifierID];
        }
    }

    public override Dictionary<string, string> ToDictionary()
    {
        Dictionary<string, string> dic = base.ToDictionary();

        // Add requires that the base dictionary does not already contain the room id key.
        dic.Add(MessageKey.roomIdentifierID, roomIdentifierID);

        return dic;

    }
}
