/// <summary>
/// Every kind of medal; MedalTypesStats rows name one of these and MedalsManager decides how the
/// row's values are compared.
/// </summary>
public enum MedalTypes
{
	Revenge,
	FirstKill,
	DeadEye,
	Parry,
	KingSlayer,
	Lance,
	Spiketrap,
	Bladestorm,
	Offense,
	Defence,
	StunKill,
	Comeback,
	BuzzKill,
	KillMultipleWithBomb,
	HitMultipleWithSlam,
	GiantSlayer,
	Vulture,
	KillStreak,
	KillChain,
	Survivor,
	Scorpion,
	Avenger,
	Medic,
	Tank
}
