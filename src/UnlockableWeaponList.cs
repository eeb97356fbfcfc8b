using Malee;

/// <summary>
/// The single-handed weapons in GlobalSettings, in the order that equipment indices refer to.
/// </summary>
[System.Serializable]
public class UnlockableWeaponList : ReorderableArray<UnlockableWeapon>
{
}
