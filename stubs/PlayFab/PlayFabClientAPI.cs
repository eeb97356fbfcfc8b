// Stand-in for the PlayFab SDK's PlayFabClientAPI with its backend in memory: users by custom id
// (user data, inventory, virtual currency from 0, friends), title data and catalog read from
// PlayFabSettings.TitleDataFolder. Every call answers at once through its callbacks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using PlayFab.ClientModels;
using PlayFab.Json;

namespace PlayFab
{
	public static class PlayFabClientAPI
	{
		private class User
		{
			public readonly string PlayFabId = Guid.NewGuid().ToString("N");
			public readonly Dictionary<string, string> data = new Dictionary<string, string>();
			public readonly List<ItemInstance> inventory = new List<ItemInstance>();
			public readonly Dictionary<string, int> virtualCurrency = new Dictionary<string, int>();
			public readonly List<FriendInfo> friends = new List<FriendInfo>();
		}

		private static readonly Dictionary<string, User> users = new Dictionary<string, User>();
		private static User user;
		private static string loadedFolder;
		private static Dictionary<string, string> titleData;
		private static List<CatalogItem> catalog;

		internal static void Reset()
		{
			users.Clear();
			user = null;
			loadedFolder = null;
		}

		/// <summary>
		/// Reads the title data and catalog from the folder the first time, and again when the folder changes.
		/// </summary>
		private static void LoadTitle()
		{
			if (loadedFolder == PlayFabSettings.TitleDataFolder)
			{
				return;
			}
			loadedFolder = PlayFabSettings.TitleDataFolder;
			titleData = new Dictionary<string, string>();
			foreach (string file in Directory.GetFiles(loadedFolder))
			{
				if (Path.GetExtension(file) == "")
				{
					titleData[Path.GetFileName(file)] = File.ReadAllText(file);
				}
			}
			catalog = JsonSerializer.Deserialize<List<CatalogItem>>(File.ReadAllText(Path.Combine(loadedFolder, "Catalog.json")), PlayFabSimpleJson.options);
		}

		private static void Fail(Action<PlayFabError> a_onError, PlayFabErrorCode a_code, string a_message)
		{
			a_onError?.Invoke(new PlayFabError { Error = a_code, ErrorMessage = a_message });
		}

		private static bool LoggedIn(Action<PlayFabError> a_onError)
		{
			if (user == null)
			{
				// The SDK throws a PlayFabException for a call made before login; this stub
				// reports NotAuthenticated through the error callback instead.
				Fail(a_onError, PlayFabErrorCode.NotAuthenticated, "Not logged in");
			}
			return user != null;
		}

		public static void LoginWithCustomID(LoginWithCustomIDRequest a_request, Action<LoginResult> a_onSuccess, Action<PlayFabError> a_onError)
		{
			if (!users.TryGetValue(a_request.CustomId, out User found))
			{
				if (!a_request.CreateAccount)
				{
					Fail(a_onError, PlayFabErrorCode.AccountNotFound, "No account for custom id " + a_request.CustomId);
					return;
				}
				LoadTitle();
				found = new User();
				foreach (CatalogItem item in catalog)
				{
					foreach (string currency in item.VirtualCurrencyPrices.Keys)
					{
						// Every currency named in a catalog price starts at 0 here, whereas
						// PlayFab gives a new player the initial deposits set for the title.
						found.virtualCurrency[currency] = 0;
					}
				}
				users[a_request.CustomId] = found;
			}
			user = found;
			a_onSuccess?.Invoke(new LoginResult { PlayFabId = user.PlayFabId });
		}

		public static void GetTitleData(GetTitleDataRequest a_request, Action<GetTitleDataResult> a_onSuccess, Action<PlayFabError> a_onError)
		{
			if (!LoggedIn(a_onError))
			{
				return;
			}
			LoadTitle();
			Dictionary<string, string> data = new Dictionary<string, string>();
			foreach (KeyValuePair<string, string> pair in titleData)
			{
				if (a_request.Keys == null || a_request.Keys.Contains(pair.Key))
				{
					data[pair.Key] = pair.Value;
				}
			}
			a_onSuccess?.Invoke(new GetTitleDataResult { Data = data });
		}

		public static void GetUserData(GetUserDataRequest a_request, Action<GetUserDataResult> a_onSuccess, Action<PlayFabError> a_onError)
		{
			if (!LoggedIn(a_onError))
			{
				return;
			}
			Dictionary<string, UserDataRecord> data = new Dictionary<string, UserDataRecord>();
			foreach (KeyValuePair<string, string> pair in user.data)
			{
				if (a_request.Keys == null || a_request.Keys.Contains(pair.Key))
				{
					data[pair.Key] = new UserDataRecord { Value = pair.Value };
				}
			}
			a_onSuccess?.Invoke(new GetUserDataResult { Data = data });
		}

		public static void UpdateUserData(UpdateUserDataRequest a_request, Action<UpdateUserDataResult> a_onSuccess, Action<PlayFabError> a_onError)
		{
			if (!LoggedIn(a_onError))
			{
				return;
			}
			foreach (KeyValuePair<string, string> pair in a_request.Data)
			{
				user.data[pair.Key] = pair.Value;
			}
			a_onSuccess?.Invoke(new UpdateUserDataResult());
		}

		public static void GetUserInventory(GetUserInventoryRequest a_request, Action<GetUserInventoryResult> a_onSuccess, Action<PlayFabError> a_onError)
		{
			if (!LoggedIn(a_onError))
			{
				return;
			}
			a_onSuccess?.Invoke(new GetUserInventoryResult { Inventory = new List<ItemInstance>(user.inventory), VirtualCurrency = new Dictionary<string, int>(user.virtualCurrency) });
		}

		public static void GetCatalogItems(GetCatalogItemsRequest a_request, Action<GetCatalogItemsResult> a_onSuccess, Action<PlayFabError> a_onError)
		{
			if (!LoggedIn(a_onError))
			{
				return;
			}
			LoadTitle();
			a_onSuccess?.Invoke(new GetCatalogItemsResult { Catalog = new List<CatalogItem>(catalog) });
		}

		public static void PurchaseItem(PurchaseItemRequest a_request, Action<PurchaseItemResult> a_onSuccess, Action<PlayFabError> a_onError)
		{
			if (!LoggedIn(a_onError))
			{
				return;
			}
			LoadTitle();
			CatalogItem item = catalog.Find(a_item => a_item.ItemId == a_request.ItemId);
			uint price = 0;
			// The request's Price is never compared with the catalog price here, while PlayFab
			// rejects a purchase whose price does not match.
			if (item == null || !item.VirtualCurrencyPrices.TryGetValue(a_request.VirtualCurrency, out price))
			{
				Fail(a_onError, PlayFabErrorCode.ItemNotFound, "No item " + a_request.ItemId + " priced in " + a_request.VirtualCurrency);
				return;
			}
			user.virtualCurrency.TryGetValue(a_request.VirtualCurrency, out int balance);
			if (balance < price)
			{
				Fail(a_onError, PlayFabErrorCode.InsufficientFunds, "Insufficient funds: " + balance + " " + a_request.VirtualCurrency + " for a price of " + price);
				return;
			}
			user.virtualCurrency[a_request.VirtualCurrency] = balance - (int)price;
			ItemInstance instance = new ItemInstance { ItemId = item.ItemId, ItemInstanceId = Guid.NewGuid().ToString("N"), DisplayName = item.DisplayName };
			user.inventory.Add(instance);
			a_onSuccess?.Invoke(new PurchaseItemResult { Items = new List<ItemInstance> { instance } });
		}

		/// <summary>
		/// For hosts and tests only: the game itself never adds currency.
		/// </summary>
		public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest a_request, Action<ModifyUserVirtualCurrencyResult> a_onSuccess, Action<PlayFabError> a_onError)
		{
			if (!LoggedIn(a_onError))
			{
				return;
			}
			user.virtualCurrency.TryGetValue(a_request.VirtualCurrency, out int balance);
			user.virtualCurrency[a_request.VirtualCurrency] = balance + a_request.Amount;
			a_onSuccess?.Invoke(new ModifyUserVirtualCurrencyResult { Balance = balance + a_request.Amount });
		}

		public static void WritePlayerEvent(WriteClientPlayerEventRequest a_request, Action<WriteEventResponse> a_onSuccess, Action<PlayFabError> a_onError)
		{
			if (!LoggedIn(a_onError))
			{
				return;
			}
			// Events are only kept in PlayFabSettings.writtenEvents here; nothing is sent.
			PlayFabSettings.writtenEvents.Add(a_request);
			a_onSuccess?.Invoke(new WriteEventResponse());
		}

		public static void GetFriendsList(GetFriendsListRequest a_request, Action<GetFriendsListResult> a_onSuccess, Action<PlayFabError> a_onError)
		{
			if (!LoggedIn(a_onError))
			{
				return;
			}
			a_onSuccess?.Invoke(new GetFriendsListResult { Friends = new List<FriendInfo>(user.friends) });
		}

		/// <summary>
		/// Hosts fill the friends list with this; the game reads it through GetFriendsList.
		/// </summary>
		public static void AddFriend(AddFriendRequest a_request, Action<AddFriendResult> a_onSuccess, Action<PlayFabError> a_onError)
		{
			if (!LoggedIn(a_onError))
			{
				return;
			}
			// Any id is added here, even one already listed; PlayFab rejects an unknown player or
			// one who is already a friend.
			user.friends.Add(new FriendInfo { FriendPlayFabId = a_request.FriendPlayFabId, TitleDisplayName = a_request.FriendTitleDisplayName });
			a_onSuccess?.Invoke(new AddFriendResult());
		}
	}
}
