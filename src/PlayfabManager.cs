using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// Logs in to PlayFab on start and keeps the title data, user data, catalog and inventory. Each step's
/// callback starts the next; once all are in, every title data table is handed to its reader and
/// OnDataLoaded is raised.
/// </summary>
public class PlayfabManager : MonoBehaviour
{
    public static PlayfabManager instance;
    public static event System.Action OnDataLoaded;

    public bool isDataLoaded;
    public string UserID;
    public string UserName;
    /// <summary>
    /// Every title data key with its value; read versioned values through GetCorrectVersionData.
    /// </summary>
    public Dictionary<string, string> storedTitleData_Hide;
    public List<CatalogItem> catalog;
    public List<ItemInstance> inventory;

    Dictionary<string, UserDataRecord> userData;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Runs the action at once when the data is in, else when it arrives.
    /// </summary>
    public static void WhenDataLoaded(System.Action a_action)
    {
        if (instance.isDataLoaded)
        {
            a_action();
        }
        else
        {
            OnDataLoaded += a_action;
        }
    }

    void Start()
    {
        // The custom id is made once and kept, so the same PlayFab account is used on every start.
        if (!PlayerPrefs.HasKey("playerId"))
        {
            PlayerPrefs.SetString("playerId", System.Guid.NewGuid().ToString());
            PlayerPrefs.Save();
        }
        UserName = PlayerPrefs.GetString("name");
        PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = PlayerPrefs.GetString("playerId"), CreateAccount = true }, OnLoggedIn, OnPlayFabError);
    }

    void OnLoggedIn(LoginResult a_result)
    {
        UserID = a_result.PlayFabId;
        // No keys asks for all of the title data.
        PlayFabClientAPI.GetTitleData(new GetTitleDataRequest(), OnTitleDataLoaded, OnPlayFabError);
    }

    void OnTitleDataLoaded(GetTitleDataResult a_result)
    {
        storedTitleData_Hide = a_result.Data;
        PlayFabClientAPI.GetUserData(new GetUserDataRequest(), OnUserDataLoaded, OnPlayFabError);
    }

    void OnUserDataLoaded(GetUserDataResult a_result)
    {
        userData = a_result.Data;
        PlayFabClientAPI.GetCatalogItems(new GetCatalogItemsRequest(), OnCatalogLoaded, OnPlayFabError);
    }

    void OnCatalogLoaded(GetCatalogItemsResult a_result)
    {
        catalog = a_result.Catalog;
        PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), OnInventoryLoaded, OnPlayFabError);
    }

    void OnInventoryLoaded(GetUserInventoryResult a_result)
    {
        inventory = a_result.Inventory;
        ReadAllData();
        isDataLoaded = true;
        OnDataLoaded?.Invoke();
    }

    void ReadAllData()
    {
        BotControllerStats.ReadTitleData();
        HealAbilityStats.ReadStatsFromString(GetCorrectVersionData("HealAbilityStats"));
        ShieldAbilityStats.ReadStatsFromString(GetCorrectVersionData("ShieldAbilityStats"));
        CounterAbilityStats.ReadStatsFromString(GetCorrectVersionData("CounterAbilityStats"));
        SkillTooltipTextStats.ReadFromString(GetCorrectVersionData("SkillTooltipTextStats"));
        MedalTypesStats.ReadFromString(GetCorrectVersionData("MedalTypesStats"));
        PickupStats.ReadFromString(GetCorrectVersionData("PickupStats"));
        LevelIconsStats.ReadFromString(GetCorrectVersionData("LevelIconsStats"));
        PlayerStats.ReadFromString(GetCorrectVersionData("PlayerStats"));
        Variables.ReadFromString(GetCorrectVersionData("Variables"));
        MetaSkillsStats.ReadFromString(GetCorrectVersionData("MetaSkillsStats"));
        MetaAbilitiesStats.ReadFromString(GetCorrectVersionData("MetaAbilitiesStats"));
        DescriptionTextStats.ReadFromString(GetCorrectVersionData("DescriptionTextStats"));
        PackItemStats.ReadFromString(GetCorrectVersionData("PackItemStats"));

        UserDataRecord medals;
        userData.TryGetValue(StaticStrings.PlayerDataKeys.medals, out medals);
        MedalsManager.ReadFromPlayfab(medals?.Value);
    }

    void OnPlayFabError(PlayFabError a_error)
    {
        Debug.LogError(a_error.GenerateErrorReport());
    }

    /// <summary>
    /// The value stored under "key_version" when there is one, else the value under the key itself,
    /// so a build can be given its own data. The version defaults to the app's version.
    /// </summary>
    public string GetCorrectVersionData(string a_key, string a_version = null)
    {
        string value;
        if (storedTitleData_Hide.TryGetValue(a_key + "_" + (a_version ?? Application.version), out value))
        {
            return value;
        }
        return storedTitleData_Hide[a_key];
    }

    public void SetPlayerData(Dictionary<string, string> a_data)
    {
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest { Data = a_data }, null, OnPlayFabError);
    }

    public void LogEvent(string a_name, params KeyValuePair<string, object>[] a_params)
    {
        Dictionary<string, object> body = new Dictionary<string, object>();
        foreach (KeyValuePair<string, object> param in a_params)
        {
            body[param.Key] = param.Value;
        }
        PlayFabClientAPI.WritePlayerEvent(new WriteClientPlayerEventRequest { EventName = a_name, Body = body }, null, OnPlayFabError);
    }

    /// <summary>
    /// Returns null when the player does not own the item.
    /// </summary>
    public ItemInstance GetInventoryItem(string a_itemId)
    {
        return inventory.Find(a_item => a_item.ItemId == a_itemId);
    }

    public CatalogItem GetCatalogItem(string a_itemId)
    {
        return catalog.Find(a_item => a_item.ItemId == a_itemId);
    }

    /// <summary>
    /// Buys the item with virtual currency; the bought items join the inventory before a_onSuccess is
    /// called. a_onError gets PlayFab's error message.
    /// </summary>
    public void PurchaseItem(string a_itemId, string a_currency, int a_price, System.Action a_onSuccess, System.Action<string> a_onError)
    {
        PlayFabClientAPI.PurchaseItem(new PurchaseItemRequest { ItemId = a_itemId, VirtualCurrency = a_currency, Price = a_price },
            a_result =>
            {
                inventory.AddRange(a_result.Items);
                a_onSuccess();
            },
            a_error => a_onError(a_error.ErrorMessage));
    }
}
