/*
 * Adds the target user's id to the base chat message under MessageKey.targetID. The sending
 * constructor takes the id as an argument, while the JSON and dictionary constructors read it
 * after the base fields.
 */
using System.Collections.Generic;
using PlayFab.Json;

/// <summary>
/// Message about the friendship between the sender and the target user.
/// </summary>
public class MessageFriendRelation : Message
{
    public string targetID;

    public MessageFriendRelation(string a_targetID, ActionType a_type) : base(a_type)
    {
        targetID = a_targetID;
    }
    public MessageFriendRelation(JsonObject a_obj) : base(a_obj)
    {
        // Converted to text, as the base constructor does for every JSON field.
        targetID = System.Convert.ToString(a_obj[MessageKey.targetID]);
    }
    public MessageFriendRelation(Dictionary<string, string> a_dic) : base(a_dic)
    {
        targetID = a_dic[MessageKey.targetID];
    }

    public override Dictionary<string, string> ToDictionary()
    {
        Dictionary<string, string> dic = base.ToDictionary();
        dic.Add(MessageKey.targetID, targetID);
        return dic;
    }
}
