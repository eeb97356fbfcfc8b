/*
 * Game message that accepts an invitation to the room with the given identifier, with JSON and
 * dictionary constructors.
 */
using PlayFab.Json;

public class MessageGameAccept : MessageGame
{
    public MessageGameAccept(string _roomIdentifierID) : base(_roomIdentifierID, ActionType.ACCEPT_GAME)
    {
    }
    public MessageGameAccept(JsonObject obj) : base(obj)
    {

    }
    public MessageGameAccept(System.Collections.Generic.Dictionary<string, string> dic) : base(dic)
    {

    }
}
