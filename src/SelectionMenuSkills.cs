/*
 * Builds the skill upgrade menu with one list row per SkillType value, a details panel for the
 * selected row, and a purchase flow for the next level. Start fills the list, and
 * PopulateItemsList ends by selecting the remembered row. ItemSelected then refreshes the name,
 * icon, descriptions, stars and upgrade button from that row's skillStats and PlayFab catalog
 * items. UpgradeSkill asks the base menu's TryPurchase to confirm a gem purchase.
 * PurchaseSucceeded then raises the level, repopulates the row and reselects it, so the panel
 * shows the new level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectionMenuSkills : SelectionMenu
{
#region Variables

    [Header("List")]
    [SerializeField] private Transform itemsList;
    [SerializeField] private GameObject listItemPrefab;

    [Header("Details Panel")]
    [SerializeField] private Text skillNameText;
    [SerializeField] private Text skillDescriptionText;
    [SerializeField] private Image skillIcon;
    [SerializeField] private Text nextAdditionDescriptionText;
    [SerializeField] private Text currentAdditionDescriptionText;
    [SerializeField] private GameObject[] starIcons;
    [SerializeField] private Button upgradeButton;
    [SerializeField] private Text upgradeButtonCostText;

    /// <summary>
    /// Nothing reads this key.
    /// </summary>
    private const string PlayerPrefsKey = "skillsChoice";

    /// <summary>
    /// Index into spawnedListItems of the highlighted row. It survives repopulation, so rebuilding
    /// the list keeps the same skill selected.
    /// </summary>
    private int selectedItem = 0;

    /// <summary>
    /// Row i always holds skill type (SkillType)i, so a list index and an enum value can be used
    /// interchangeably.
    /// </summary>
    private List<MenuElementSkill> spawnedListItems = new List<MenuElementSkill>();
	#endregion // Variables

	#region Monobehaviour Callbacks
	void Start()
    {
        PopulateItemsList();
    }
	#endregion // Monobehaviour Callbacks

	public void PopulateItemsList()
    {
        // Old rows are removed before new ones are added. Destroy is deferred to the end of the
        // frame, so childCount stays stable during this loop.
        for(int i = 0; i < itemsList.childCount; ++i) { Destroy(itemsList.GetChild(i).gameObject); }
        spawnedListItems.Clear();
		for (int i = 0; i < SkillType.GetNames(typeof(SkillType)).Length; ++i)
		{
            spawnedListItems.Add(Instantiate(listItemPrefab, itemsList).GetComponent<MenuElementSkill>());
            spawnedListItems[i].Populate(this, i, (SkillType)i, MenuManager.instance.upgradesScreen.skillsTabNotiIcon);
		}
		spawnedListItems[selectedItem].SetEquippedAndSelected(true);
        ItemSelected(selectedItem, true);
    }

    public override void ItemSelected(int a_index, bool a_forceSelect)
    {
        // The previously selected row is cleared before selectedItem changes, so only one row
        // stays highlighted.
        spawnedListItems[selectedItem].SetSelected(false);
        selectedItem = a_index;
        MenuElementSkill selectedListItem = spawnedListItems[selectedItem];
        selectedListItem.SetSelected (true);
        spawnedListItems[selectedItem].SetEquipped(false);

        AudioController.Play ("UI_SelectItem");

		SkillType type = selectedListItem.skillStats.type;
		skillNameText.text = selectedListItem.playFabItem.DisplayName;
		skillIcon.sprite = Resources.Load<Sprite>("Skill_" + type);

        PlayFab.ClientModels.CatalogItem nextUpgradeItem = MetaSkillsStats.GetPlayfabCatalogItem(type, selectedListItem.skillStats.level + 1);
        PlayFab.ClientModels.CatalogItem currentUpgradeItem = MetaSkillsStats.GetPlayfabCatalogItem(type, selectedListItem.skillStats.level);
        // Only the first line of each catalog item's CustomData is passed on. When no catalog item
        // exists for a level, for instance one above the last, that argument becomes null.
        ParsePlayFabDescription(skillDescriptionText, nextAdditionDescriptionText, currentAdditionDescriptionText, nextUpgradeItem == null ? null : nextUpgradeItem.CustomData.Split('\n')[0], currentUpgradeItem == null ? null : currentUpgradeItem.CustomData.Split('\n')[0], DescriptionTextStats.skillDescriptions[type], selectedListItem.skillStats.level);
        int unlockedLevel = selectedListItem.skillStats.level;
        // Stars fill up to the unlocked level. At level 2, stars 0 and 1 are shown and the rest
        // are hidden.
        for (int i = 0; i < starIcons.Length; ++i)
        {
            starIcons[i].SetActive(i < unlockedLevel);
        }
        if(upgradeButton != null)
        {
            if(selectedListItem.CanBePurchased())
            {
                upgradeButton.gameObject.SetActive(true);
                upgradeButtonCostText.text = selectedListItem.gemCost.ToString();
            }
            else
            {
                upgradeButton.gameObject.SetActive(false);
            }
        }
	 }

	public void UpgradeSkill()
	{
		MenuElementSkill selectedListItem = spawnedListItems[selectedItem];
		// A maxed skill opens no confirmation prompt.
		if(!selectedListItem.skillStats.isMaxed)
		{
			// The colours become RGBA hex strings for the rich-text color tags in the confirmation
			// message.
			string gemHex = ColorUtility.ToHtmlStringRGBA(Global.settings.textColorPowerGel);
			string skillHex = ColorUtility.ToHtmlStringRGBA(Global.settings.textColorSkill);
			AudioController.Play("UI_Select");
			TryPurchase(selectedListItem.playFabItem.ItemId, skillHex,
																 selectedListItem.playFabItem.DisplayName, Inventory.CurrencyTypes.PowerBlobs, selectedListItem.gemCost,
																 "PURCHASE SKILL UPGRADE?",
																 "ARE YOU SURE YOU WANT TO PURCHASE AN UPGRADE FOR \n<color=#" + skillHex + ">"
																 + selectedListItem.playFabItem.DisplayName + "</color> FOR <color=#" + gemHex + ">" + selectedListItem.gemCost + " POWERGEL</color>?");
		}
	}

	protected override void PurchaseSucceeded()
	{
		base.PurchaseSucceeded();
		AudioController.Play("UI_Upgrade");
		// The local stats are upgraded first, then the row is repopulated and reselected so the
		// cost, stars and button reflect the new level. The analytics event therefore reports the
		// level after the upgrade. Casting selectedItem to SkillType works because a row's index
		// equals its enum value.
		MenuElementSkill selectedListItem = spawnedListItems[selectedItem];
		selectedListItem.skillStats.Upgrade();
		selectedListItem.Populate(this, selectedItem, selectedListItem.skillStats.type, MenuManager.instance.upgradesScreen.skillsTabNotiIcon);
		ItemSelected(selectedItem, true);
		PlayfabManager.instance.LogEvent(StaticStrings.AnalyticEvents.upgradeSkill, 
                                         new KeyValuePair<string, object>(StaticStrings.AnalyticParameters.skillType, ((SkillType)selectedItem).ToString()),
	                                     new KeyValuePair<string, object>(StaticStrings.AnalyticParameters.upgradeAmount, selectedListItem.skillStats.level));
    }
}
