// Stand-in for the PlayFab SDK's PlayFab.ClientModels: the requests and results of the client calls used.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
	/// <summary>
	/// These classes hold only some of the SDK's fields; for example, the SDK's
	/// LoginWithCustomIDRequest also has TitleId and InfoRequestParameters, and its LoginResult
	/// also has SessionTicket and NewlyCreated.
	/// </summary>
	public class LoginWithCustomIDRequest { public string CustomId; public bool CreateAccount; }
	public class LoginResult { public string PlayFabId; }

	public class GetTitleDataRequest { public List<string> Keys; }
	public class GetTitleDataResult { public Dictionary<string, string> Data; }

	public class GetUserDataRequest { public List<string> Keys; }
	public class GetUserDataResult { public Dictionary<string, UserDataRecord> Data; }
	public class UserDataRecord { public string Value; }
	public class UpdateUserDataRequest { public Dictionary<string, string> Data; }
	public class UpdateUserDataResult { }

	public class GetUserInventoryRequest { }
	public class GetUserInventoryResult { public List<ItemInstance> Inventory; public Dictionary<string, int> VirtualCurrency; }
	public class ItemInstance { public string ItemId; public string ItemInstanceId; public string DisplayName; }

	public class GetCatalogItemsRequest { }
	public class GetCatalogItemsResult { public List<CatalogItem> Catalog; }
	public class CatalogItem
	{
		public string ItemId;
		public string DisplayName;
		public string Description;
		public string CustomData;
		public Dictionary<string, uint> VirtualCurrencyPrices;
	}

	public class PurchaseItemRequest { public string ItemId; public string VirtualCurrency; public int Price; }
	public class PurchaseItemResult { public List<ItemInstance> Items; }

	public class AddUserVirtualCurrencyRequest { public string VirtualCurrency; public int Amount; }
	public class ModifyUserVirtualCurrencyResult { public int Balance; }

	public class WriteClientPlayerEventRequest { public string EventName; public Dictionary<string, object> Body; }
	public class WriteEventResponse { }

	public class GetFriendsListRequest { }
	public class GetFriendsListResult { public List<FriendInfo> Friends; }
	public class FriendInfo { public string FriendPlayFabId; public string TitleDisplayName; }
	public class AddFriendRequest { public string FriendPlayFabId; public string FriendTitleDisplayName; }
	public class AddFriendResult { }
}
