/*
 * Holds one character's customisation as six integer item indices (colour, weapon, hat, face,
 * tail, podium) and converts between those indices and other forms. The indices can be set
 * directly, resolved from item ids through Global.GetIndexOfItemWithId, or parsed from a
 * comma-separated string. ToString writes the same six-number comma form that the string
 * constructor reads, so the two round-trip. MakeFromPlayerPrefs reads the saved item ids and swaps
 * in defaults for colour, podium and pack choices missing from the Playfab inventory. It then lets
 * the chosen pack's hat, tail and face replace the saved ones and resolves all of them through the
 * id constructor.
 */
using System;
using Facebook.Unity;
using UnityEngine;

[Serializable]
public struct Equipment
{
    public int colour;
    public int weapon;
    public int hat;
    public int face;
    public int tail;
    public int podium;

    public Equipment(int a_colour, int a_weapon, int a_hat, int a_face, int a_tail, int a_podium)
    {
        this.colour = a_colour;
        this.weapon = a_weapon;
        this.hat = a_hat;
        this.face = a_face;
        this.tail = a_tail;
        this.podium = a_podium;
    }

    public Equipment(string a_colour, string a_weapon, string a_hat, string a_face, string a_tail, string a_podium)
    {
        this.colour = Global.GetIndexOfItemWithId(SelectionMenuEquipment.EquipmentTypes.COLOR, a_colour, true);
        this.weapon = Global.GetIndexOfItemWithId(SelectionMenuEquipment.EquipmentTypes.WEAPON, a_weapon, false);
        this.hat = Global.GetIndexOfItemWithId(SelectionMenuEquipment.EquipmentTypes.HAT, a_hat, false);
        this.face = Global.GetIndexOfItemWithId(SelectionMenuEquipment.EquipmentTypes.FACE, a_face, false);
        this.tail = Global.GetIndexOfItemWithId(SelectionMenuEquipment.EquipmentTypes.TAIL, a_tail, false);
        this.podium = Global.GetIndexOfItemWithId(SelectionMenuEquipment.EquipmentTypes.PODIUM, a_podium, true);
    }

    public Equipment(string config)
    {
        // Every slot starts at 0 so that input without exactly six fields yields all-zero indices
        // instead of a partial mix.
        this.colour = 0;
        this.weapon = 0;
        this.hat = 0;
        this.face = 0;
        this.tail = 0;
        this.podium = 0;

        // For example "3,1,0,2,0,1" gives colour 3 and podium 1, while "3,1" keeps all zeros; a
        // non-numeric field makes int.Parse throw.
        string[] indices = config.Split(',');
        if (indices.Length == 6)
        {
            this.colour = int.Parse(indices[0]);
            this.weapon = int.Parse(indices[1]);
            this.hat = int.Parse(indices[2]);
            this.face = int.Parse(indices[3]);
            this.tail = int.Parse(indices[4]);
            this.podium = int.Parse(indices[5]);
        }
    }

    public override string ToString()
    {
        return string.Format("{0},{1},{2},{3},{4},{5}", this.colour, this.weapon, this.hat, this.face, this.tail, this.podium);
    }

    public static Equipment MakeFromPlayerPrefs()
    {
        var colour = PlayerPrefs.GetString(StaticStrings.PlayerPrefsKeys.colourChoice);
        var weapon = PlayerPrefs.GetString(StaticStrings.PlayerPrefsKeys.weaponChoice);
        var hat = PlayerPrefs.GetString(StaticStrings.PlayerPrefsKeys.hatChoice);
        var face = PlayerPrefs.GetString(StaticStrings.PlayerPrefsKeys.faceChoice);
        var tail = PlayerPrefs.GetString(StaticStrings.PlayerPrefsKeys.tailChoice);
        var podium = PlayerPrefs.GetString(StaticStrings.PlayerPrefsKeys.podiumChoice);
        var package = PlayerPrefs.GetString(StaticStrings.PlayerPrefsKeys.packChoice);

        // Saved ids the player no longer owns fall back to the first configured colour, podium or
        // pack entry; weapon, hat, face and tail are not checked here.
        if (PlayfabManager.instance.GetInventoryItem(colour) == null)
        {
            colour = Global.settings.colours[0].id;
        }

        if (PlayfabManager.instance.GetInventoryItem(podium) == null)
        {
            podium = Global.settings.podiums[0].id;
        }

        if (PlayfabManager.instance.GetInventoryItem(package) == null)
        {
            package = PackItemStats.packItemStats[0].packID;
        }

        var packStat = PackItemStats.GetStatByID(package);

        // Only non-empty pack fields override the saved choice, so a pack with no hat keeps the
        // player's own hat id.
        if (!string.IsNullOrEmpty(packStat.hat))
            hat = packStat.hat;

        if (!string.IsNullOrEmpty(packStat.tail))
            tail = packStat.tail;

        if (!string.IsNullOrEmpty(packStat.face))
            face = packStat.face;

        return new Equipment(colour, weapon, hat, face, tail, podium);
    }
}
