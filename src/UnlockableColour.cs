using UnityEngine;

/// <summary>
/// A blob colour: the materials for the blob's inner and outer parts, under its catalog item id.
/// </summary>
[System.Serializable]
public class UnlockableColour
{
	public string id;
	public Material innerMaterial;
	public Material outerMaterial;
}
