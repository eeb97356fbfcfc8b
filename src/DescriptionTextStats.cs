using System.Collections.Generic;

/// <summary>
/// The description shown for each skill in the upgrades menu.
/// </summary>
public class DescriptionTextStats
{
	public static Dictionary<SkillType, string> skillDescriptions;

	private enum CSVColumns
	{
		Skill,
		Description
	}

	public static void ReadFromString(string a_data)
	{
		skillDescriptions = new Dictionary<SkillType, string>();
		foreach (string[] cols in Helpers.ReadRows(a_data))
		{
			skillDescriptions.Add(Helpers.ParseEnum<SkillType>(cols[(int)CSVColumns.Skill]), cols[(int)CSVColumns.Description]);
		}
	}
}
