using UnityEngine;

/// <summary>
/// Colours that Unity's Color does not name.
/// </summary>
public static class Colors
{
	public static readonly Color Orange = new Color(1f, 0.5f, 0f);
}
