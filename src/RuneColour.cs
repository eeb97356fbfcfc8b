using UnityEngine;

/// <summary>
/// A rune's colour under its id.
/// </summary>
[System.Serializable]
public class RuneColour
{
	public string id;
	public Color colour;
}
