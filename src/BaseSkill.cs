using UnityEngine;

/// <summary>
/// The base class that all skills inherit from, c mon... EWWW BASE CLASS
/// </summary>
public abstract class BaseSkill
{
	public string name;
	public SkillType type;
	public Sprite iconSprite;

	public abstract void AssignData(string[] s_data, Controller _player);

	public virtual void Update() { }
	public virtual void UpdateRegardlessOfIsHighestLevel() { }
}
