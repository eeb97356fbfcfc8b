using System.Collections.Generic;
using PlayFab.Json;

/// <summary>
/// Message about the ready room with the given identifier (an invite to it, or accepting one).
/// </summary>
public class MessageGame : Message
{
    public string roomIdentifierID;

    public MessageGame(string a_roomIdentifierID, ActionType a_type) : base(a_type)
    {
        roomIdentifierID = a_roomIdentifierID;
    }
    public MessageGame(JsonObject a_obj) : base(a_obj)
    {
        roomIdentifierID = System.Convert.ToString(a_obj[MessageKey.roomIdentifierID]);
    }
    public MessageGame(Dictionary<string, string> a_dic) : base(a_dic)
    {
        roomIdentifierID = a_dic[MessageKey.roomIdentifierID];
    }

    public override Dictionary<string, string> ToDictionary()
    {
        Dictionary<string, string> dic = base.ToDictionary();
        dic.Add(MessageKey.roomIdentifierID, roomIdentifierID);
        return dic;
    }
}
