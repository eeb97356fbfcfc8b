/*
 * Builds one row of the skill upgrade list. Populate reads the owned and top meta level from
 * MetaSkillsStats, picks the catalog item for the next level (or the current one once maxed) and
 * takes its "PG" price as the gem cost. A click reports the row's index, stored at Populate, to
 * the owning SelectionMenu. SkillStats.Upgrade raises the level and works out again whether the
 * top level is reached.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayFab.ClientModels;

/// <summary>
/// A row of the skills upgrade list: the skill's meta level, the catalog item to buy next and its
/// cost.
/// </summary>
public class MenuElementSkill : MonoBehaviour
{
    [System.Serializable]
    public class SkillStats
    {
        public SkillType type;
        public int level;
        public bool isMaxed;

        public void Upgrade()
        {
            level++;
            // isMaxed is true once the level reaches the highest level any MetaSkillsStats row
            // gives this skill.
            isMaxed = level >= MetaSkillsStats.GetMaxLevel(type);
        }
    }

    [SerializeField] private Text nameText;
    [SerializeField] private Text levelText;
    [SerializeField] private GameObject selectedHighlight;
    [SerializeField] private GameObject equippedHighlight;

    public SkillStats skillStats;
    /// <summary>
    /// The next level's catalog item, or the current level's once maxed.
    /// </summary>
    public CatalogItem playFabItem;
    public int gemCost;

    private SelectionMenu menu;
    private int index;

    public void Populate(SelectionMenu a_menu, int a_index, SkillType a_type, GameObject a_notiIcon)
    {
        menu = a_menu;
        index = a_index;
        skillStats = new SkillStats();
        skillStats.type = a_type;
        skillStats.level = MetaSkillsStats.GetOwnedLevel(a_type);
        skillStats.isMaxed = skillStats.level >= MetaSkillsStats.GetMaxLevel(a_type);
        // Past the top level there is no row, so the catalog item lookup would give null; a maxed
        // skill uses its current level instead. For example, owned 0 of 3 looks up level 1, and
        // owned 3 of 3 looks up level 3.
        playFabItem = MetaSkillsStats.GetPlayfabCatalogItem(a_type, skillStats.isMaxed ? skillStats.level : skillStats.level + 1);
        gemCost = (int)playFabItem.VirtualCurrencyPrices["PG"];
        nameText.text = playFabItem.DisplayName;
        levelText.text = skillStats.level.ToString();
    }

    public void SetSelected(bool a_selected)
    {
        selectedHighlight.SetActive(a_selected);
    }

    public void SetEquipped(bool a_equipped)
    {
        equippedHighlight.SetActive(a_equipped);
    }

    public void SetEquippedAndSelected(bool a_value)
    {
        SetSelected(a_value);
        SetEquipped(a_value);
    }

    public bool CanBePurchased()
    {
        return !skillStats.isMaxed;
    }

    public void OnClick()
    {
        menu.ItemSelected(index, false);
    }
}
