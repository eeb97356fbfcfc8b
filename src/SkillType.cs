/// <summary>
/// Every skill a player can pick in a match; the order is the index the menus and data use.
/// </summary>
public enum SkillType
{
	HealthBoost,
	SpeedBoost,
	DamageBoost,
	Spin,
	SpikeDrop,
	Reach
}
