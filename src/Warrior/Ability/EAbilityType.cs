namespace Warrior.Ability
{
	/// <summary>
	/// The abilities a controller can fire besides its skills.
	/// </summary>
	public enum EAbilityType
	{
		Counter,
		Heal,
		Shield
	}
}
