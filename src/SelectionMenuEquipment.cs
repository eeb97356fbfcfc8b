/// <summary>
/// The equipment slots, one settings list each in GlobalSettings.
/// </summary>
public class SelectionMenuEquipment
{
	public enum EquipmentTypes
	{
		COLOR,
		WEAPON,
		HAT,
		FACE,
		TAIL,
		PODIUM
	}
}
