using Malee;
using UnityEngine;

/// <summary>
/// A reorderable list of objects, such as the emote prefabs in GlobalSettings.
/// </summary>
[System.Serializable]
public class GameObjectList : ReorderableArray<GameObject>
{
}
