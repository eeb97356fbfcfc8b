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
		string[] lines = a_data.Replace("\r\n", "\n").Split('\n');
		// Starts at 1 to skip the header row.
		for (int i = 1; i < lines.Length; i++)
		{
			if (!string.IsNullOrEmpty(lines[i].Trim()))
			{
				string[] cols = lines[i].Split('\t');
				skillDescriptions.Add(Helpers.ParseEnum<SkillType>(cols[(int)CSVColumns.Skill]), cols[(int)CSVColumns.Description]);
			}
		}
	}
}
