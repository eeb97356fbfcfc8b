using UnityEngine;

/// <summary>
/// A rank icon prefab with the icon type name that level icon data refers to it by.
/// </summary>
[System.Serializable]
public class LevelIconWithIconType
{
	public string iconType;
	public GameObject icon;
}
