/*
 * Holds game-wide configuration as a Unity asset: bot names, unlockable colour, weapon, cosmetic,
 * rune and emote lists with their base prefabs, reward names and icons, rank icons, and colours
 * for health bars, names, text and the reticle. It has no methods, so values come from the
 * inspector or from field initializers, and Unity serializes the public fields into the asset for
 * whatever references it to read.
 */
using System.Collections.Generic;
using UnityEngine;
using Malee;

/// <summary>
/// Adds a Global Settings entry under the Scriptable Objects create menu, and an order of 0 puts it
/// first in that group.
/// </summary>
[CreateAssetMenu(fileName = "Global Settings", menuName = "Scriptable Objects/Global Settings", order = 0)]
public class GlobalSettings : ScriptableObject
{
	[Header("Bot Names")]
	public string[] botNames;
	
	[Header("Unlockables - Colours")]
	[Reorderable] public UnlockableColourList colours;
	
	[Header("Names")]
	public string commonChestName;
	public string rareChestName;
	public string epicChestName;
	public string legendaryChestName;
	public string coinsName;
	public string gemsName;
	public string runeSlotName;
	
	[Header("Icons")]
	public Sprite commonChestIcon;
	public Sprite rareChestIcon;
	public Sprite epicChestIcon;
	public Sprite legendaryChestIcon;
	public Sprite coinsIcon;
	public Sprite gemsIcon;
	public Sprite runeSlotIcon;

	[Header("Rank Icons")]
	public LevelIconWithIconType[] rankIcons;
	public LevelIconWithIconType[] unrankedIcons;

	[Header("Other Colours")]
	public Color myHealthBarColour;
	public Color allyHealthBarColour;
	public Color enemyHealthBarColour;
	public Color myNameColour;
	public Color allyNameColour;
	public Color enemyNameColour;
	public float disabledButtonAlpha;
	public int highestRandomNPCColour;

	[Header("Unlockables - 1H Weapons")]
	public GameObject weaponPrefabSingleHanded;
	public GameObject shieldPrefab;
	[Reorderable] public UnlockableWeaponList weaponsSingleHanded;
	
	[Header("Unlockables - Hats")]
	[Reorderable] public UnlockablePrefabList hats;
	public GameObject hatPrefab;

	[Header("Unlockables - Face")]
	[Reorderable] public UnlockablePrefabList faces;
	public GameObject facePrefab;

	[Header("Unlockables - Tails")]
	[Reorderable] public UnlockablePrefabList tails;
	public GameObject tailPrefab;

	[Header("Unlockables - Podium")]
	[Reorderable] public UnlockablePrefabList podiums;
	public GameObject emptyPodium;
	
	[Header("Runes")]
	[Reorderable] public RuneColourList runeColours;
	/// <summary>
	/// Nothing fills this field, and Unity does not serialize a Dictionary, so it
	/// comes back empty on load and must be built at runtime before lookup.
	/// </summary>
	public Dictionary<string, RuneColour> sortedRuneColours;
	public GameObject runePrefab;
	
	[Header("Emotes")]
	[Reorderable] public GameObjectList emotes;
	
	[Header("UI")]
	public GameObject uiNotificationPrefab;
	public GameObject noRanklevelIconPrefab;

	/// <summary>
	/// These initializers only set values when the asset is created or reset, and values already
	/// saved in an existing asset override them.
	/// </summary>
	public Color textColorCommon = Color.green;
	public Color textColorRare = Color.blue;
	public Color textColorLegendary = Colors.Orange;
	public Color textColorMythic = Color.yellow;
	public Color textColorGem = Color.yellow;
	public Color textColorCoin = Color.yellow;
	public Color textColorPowerGel = Color.green;
	public Color textColorAbility = Colors.Orange;
	public Color textColorSkill = Colors.Orange;
	public Color textColorCommonChest = Colors.Orange;
	public Color textColorRareChest = Colors.Orange;
	public Color textColorEpicChest = Colors.Orange;
	public Color textColorLegendaryChest = Colors.Orange;
	
	public float weaponHierarchyScale = 1.8f;
	
	[Header("Player HUD")]
	public Color playerReticleColorStronger = Color.red;
	/// <summary>
	/// With three arguments, Color keeps alpha at 1, so this is an opaque green at 60% intensity
	/// with no red or blue.
	/// </summary>
	public Color playerReticleColorWeaker = new Color(0, 0.6f, 0);
}
