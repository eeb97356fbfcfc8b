using Malee;

/// <summary>
/// The colours in GlobalSettings, in the order that equipment indices refer to.
/// </summary>
[System.Serializable]
public class UnlockableColourList : ReorderableArray<UnlockableColour>
{
}
