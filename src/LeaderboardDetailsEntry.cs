/*
 * Extends a leaderboard row with two ability icons and a dressed blob standing on the player's
 * chosen podium.
 */
using UnityEngine;
using UnityEngine.UI;
using Warrior.Ability;

/// <summary>
/// For the leaderboard entries on the leaderboard, with customisable info.
/// </summary>
public class LeaderboardDetailsEntry : LeaderboardEntry
{
    [Header("Detail Entry Specific")]
    [SerializeField] private Image ability1Image;
    [SerializeField] private Image ability2Image;
    [SerializeField] private Transform podiumParent;
    [SerializeField] private SpawnObjectOnCreate blobSpawner;

    private Sprite defaultSkillSprite;

    public void DetailedPopulate(int a_placement, string a_name, int a_level, int a_elo, int a_ability1, int a_ability2, int a_colour, int a_hat, int a_face, int a_weapon, int a_tail, int a_podium)
    {
        // Filled as another player's ranked row; the base class sets the placement, name, level
        // and rating.
        Populate(a_placement, false, a_name, a_level, a_elo);

        // The ability ints are cast to EAbilityType keys for the icon lookup.
        ability1Image.sprite = MetaAbilitiesStats.sortedStats[(EAbilityType)a_ability1].iconSprite;
        ability2Image.sprite = MetaAbilitiesStats.sortedStats[(EAbilityType)a_ability2].iconSprite;

        ArtContainer artContainer = blobSpawner.GetSpawnedObjectOrSpawnIfNotYetSpawned().GetComponent<ArtContainer>();
        // The colour, hat, face, weapon, tail and podium ints index the matching Global.settings
        // arrays. The blob is spawned on first use and reused on later calls.
        artContainer.EquipItems(Global.settings.weaponsSingleHanded[a_weapon], Global.settings.hats[a_hat], Global.settings.faces[a_face], Global.settings.tails[a_tail]);
        UnlockableColour unlockableColour = Global.settings.colours[a_colour];
        artContainer.SwapMaterial(unlockableColour.innerMaterial, unlockableColour.outerMaterial);

        // The old podium is removed so repeated calls do not stack podiums, and the new one takes
        // the parent's layer.
        Helpers.RemoveAllChildren(podiumParent);
        GameObject podium = Instantiate(Global.settings.podiums[a_podium].prefab, podiumParent);
        Helpers.SetLayerRecursively(podium, podiumParent.gameObject.layer);
    }
}
