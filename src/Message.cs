using System.Collections.Generic;
using System.Linq;
using PlayFab.Json;

/// <summary>
/// Base of the chat messages: the action type and the sender (id, name, level and equipment in its string form),
/// written and read under the MessageKey letters. A message built to send takes the sender from the local player.
/// </summary>
public class Message
{
    public ActionType type;
    public string senderID;
    public string userName;
    public int level;
    public string equip;

    public Message(ActionType a_type)
    {
        type = a_type;
        senderID = PlayfabManager.instance.UserID;
        userName = PlayfabManager.instance.UserName;
        level = PlayerProfile.GetStat(PlayerProfile.Stats.Level);
        equip = Equipment.MakeFromPlayerPrefs().ToString();
    }

    public Message(JsonObject a_obj) : this(a_obj.ToDictionary(a_pair => a_pair.Key, a_pair => System.Convert.ToString(a_pair.Value)))
    {
    }

    public Message(Dictionary<string, string> a_dic)
    {
        type = Helpers.ParseEnum<ActionType>(a_dic[MessageKey.type]);
        senderID = a_dic[MessageKey.userID];
        userName = a_dic[MessageKey.userName];
        level = int.Parse(a_dic[MessageKey.level]);
        equip = a_dic[MessageKey.equip];
    }

    public virtual Dictionary<string, string> ToDictionary()
    {
        return new Dictionary<string, string>
        {
            { MessageKey.type, type.ToString() },
            { MessageKey.userID, senderID },
            { MessageKey.userName, userName },
            { MessageKey.level, level.ToString() },
            { MessageKey.equip, equip }
        };
    }
}
