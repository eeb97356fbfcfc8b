using Malee;

/// <summary>
/// A list of unlockable prefabs (hats, faces, tails or podiums), in the order that equipment indices
/// refer to.
/// </summary>
[System.Serializable]
public class UnlockablePrefabList : ReorderableArray<UnlockablePrefab>
{
}
