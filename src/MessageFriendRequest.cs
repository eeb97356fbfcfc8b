/*
 * Friend-relation message that sends a friend request to the target id; it also carries a public
 * Index, which starts at -1.
 */
using System.Collections.Generic;
using PlayFab.Json;
using UnityEngine;

public class MessageFriendRequest : MessageFriendRelation
{
    public MessageFriendRequest(string targetID) : base(targetID, ActionType.REQUEST_FRIEND)
    {
    }
    public MessageFriendRequest(JsonObject obj) : base(obj)
    {

    }
    public MessageFriendRequest(Dictionary<string, string> dic) : base(dic)
    {

    }

    public int Index = -1;
}
