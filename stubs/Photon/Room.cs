// Stand-in for Photon PUN (offline mode): the room the local player is in.
using ExitGames.Client.Photon;

public class Room
{
	public readonly string Name;
	public readonly Hashtable CustomProperties = new Hashtable();

	public Room(string a_name, Hashtable a_customProperties)
	{
		Name = a_name;
		if (a_customProperties != null)
		{
			foreach (var pair in a_customProperties)
			{
				CustomProperties[pair.Key] = pair.Value;
			}
		}
	}
}
