using Malee;

/// <summary>
/// The rune colours in GlobalSettings.
/// </summary>
[System.Serializable]
public class RuneColourList : ReorderableArray<RuneColour>
{
}
