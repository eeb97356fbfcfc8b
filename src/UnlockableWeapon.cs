using UnityEngine;

/// <summary>
/// A weapon prefab under its catalog item id.
/// </summary>
[System.Serializable]
public class UnlockableWeapon
{
	public string id;
	public GameObject prefab;
}
