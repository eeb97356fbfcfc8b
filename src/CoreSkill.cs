using UnityEngine;

/// <summary>
/// Also known as the 'increase by x% skill' probably should be called that
/// </summary>
public class CoreSkill : BaseSkill
{
	protected enum CSVCols
	{
		Name,
		Type,
		PercentageBoost,
		SpritePath
	}
	/// <summary>
	/// Stored as a whole percentage, 9.2 meaning 9.2%; divide by 100 for a fraction.
	/// </summary>
	public float percentageBoost;//so that it is an integer 9.2 instead of 0.09 Can convert to float by percenatage/100.f

	public CoreSkill() { }

	public CoreSkill(SkillType _type, float _percentageBoost)
	{
		type = _type;
		percentageBoost = _percentageBoost;
	}

	public override void AssignData(string[] s_data, Controller _player)
	{
		// Columns are read by position, so the sheet must follow the CSVCols order.
		type = Helpers.ParseEnum<SkillType>(s_data[(int)CSVCols.Type]);
		Helpers.ReadFloat(s_data, (int)CSVCols.PercentageBoost, out percentageBoost);
		iconSprite = SkillTree.GetIcon(type);
		name = s_data[(int)CSVCols.Name];
	}
}
