using UnityEngine;

/// <summary>
/// A cosmetic prefab under its catalog item id; an empty id marks the "nothing equipped" entry.
/// </summary>
[System.Serializable]
public class UnlockablePrefab
{
	public string id;
	public GameObject prefab;
}
