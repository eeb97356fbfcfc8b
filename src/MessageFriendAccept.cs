/*
 * Friend-relation message that accepts a friend request from the target id, with JSON and
 * dictionary constructors for the received form.
 */
using System.Collections.Generic;
using PlayFab.Json;
using UnityEngine;

public class MessageFriendAccept : MessageFriendRelation
{
    public MessageFriendAccept(string targetID) : base(targetID, ActionType.ACCEPT_FRIEND)
    {
    }
    public MessageFriendAccept(JsonObject obj) : base(obj)
    {

    }
    public MessageFriendAccept(Dictionary<string, string> dic) : base(dic)
    {

    }
}
