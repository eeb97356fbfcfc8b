/*
 * Friend-relation message that rejects a friend request from the target id, with JSON and
 * dictionary constructors for the received form.
 */
using System.Collections.Generic;
using PlayFab.Json;
using UnityEngine;

public class MessageFriendReject : MessageFriendRelation
{
    public MessageFriendReject(string targetID) : base(targetID, ActionType.REJECT_FRIEND)
    {
    }
    public MessageFriendReject(JsonObject obj) : base(obj)
    {

    }
    public MessageFriendReject(Dictionary<string, string> dic) : base(dic)
    {

    }
}
