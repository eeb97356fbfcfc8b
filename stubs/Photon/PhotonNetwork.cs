// Stand-in for Photon PUN (offline mode): PhotonNetwork with one local player, a local room and
// Instantiate from the engine stand-in's asset table.
using System;

public static class PhotonNetwork
{
	public static bool connected;
	public static bool offlineMode;
	public static readonly PhotonPlayer player = new PhotonPlayer(true, 1, "");
	public static PhotonPlayer masterClient { get { return player; } }
	public static bool isMasterClient { get { return masterClient == player; } }
	public static Room room { get; private set; }
	public static bool inRoom { get { return room != null; } }

	public static bool CreateRoom(string a_roomName, RoomOptions a_roomOptions, TypedLobby a_typedLobby)
	{
		room = new Room(a_roomName ?? Guid.NewGuid().ToString(), a_roomOptions == null ? null : a_roomOptions.CustomRoomProperties);
		return true;
	}

	public static bool LeaveRoom()
	{
		room = null;
		return true;
	}

	public static void Disconnect()
	{
		room = null;
		connected = false;
	}

	/// <summary>
	/// The data and owner are set on the prefab's view while it is copied, so the copy's scripts can read
	/// them from Awake on, then put back.
	/// </summary>
	public static UnityEngine.GameObject Instantiate(string a_prefabName, UnityEngine.Vector3 a_position, UnityEngine.Quaternion a_rotation, byte a_group, object[] a_data)
	{
		UnityEngine.GameObject prefab = (UnityEngine.GameObject)UnityEngine.Engine.assets[a_prefabName];
		PhotonView prefabView = prefab.GetComponent<PhotonView>();
		prefabView.instantiationData = a_data;
		prefabView.owner = player;
		UnityEngine.GameObject copy = UnityEngine.Object.Instantiate(prefab, a_position, a_rotation);
		prefabView.instantiationData = null;
		prefabView.owner = null;
		PhotonView view = copy.GetComponent<PhotonView>();
		view.instantiationData = a_data;
		view.owner = player;
		return copy;
	}

	public static void Destroy(PhotonView a_view)
	{
		UnityEngine.Object.Destroy(a_view.gameObject);
	}

	public static void Destroy(UnityEngine.GameObject a_gameObject)
	{
		UnityEngine.Object.Destroy(a_gameObject);
	}
}
