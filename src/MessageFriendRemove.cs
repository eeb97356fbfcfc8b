/*
 * Friend-relation message that removes a friend; it is sent with an empty target id and can also
 * be rebuilt from JSON or from a dictionary.
 */
using System.Collections.Generic;
using PlayFab.Json;
using UnityEngine;

public class MessageFriendRemove : MessageFriendRelation
{
    public MessageFriendRemove() : base(string.Empty, ActionType.REMOVE_FRIEND)
    {

    }
    public MessageFriendRemove(JsonObject obj) : base(obj)
    {

    }
    public MessageFriendRemove(Dictionary<string, string> dic) : base(dic)
    {

    }
}
