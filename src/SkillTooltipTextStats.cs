/*
 * Parses tab-separated tooltip text into an array and a lookup by skill type, with one entry for
 * each non-blank row and three level descriptions in each entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillTooltipTextStats
{
	public static SkillTooltipTextStat[] stats;
	public static Dictionary<SkillType, SkillTooltipTextStat> statsById;

	public class SkillTooltipTextStat
	{
		private enum CSVColumns
		{
			Skill,
			Level0,
			Level1,
			Level2
		}

		public SkillType Skill;
		public string[] descriptions;

		public SkillTooltipTextStat(string[] a_data)
		{
			Skill = Helpers.ParseEnum<SkillType>(a_data[(int)CSVColumns.Skill]);
			// Always three levels, so a row with fewer than four columns throws.
			descriptions = new string[3];
			descriptions[0] = a_data[(int)CSVColumns.Level0];
			descriptions[1] = a_data[(int)CSVColumns.Level1];
			descriptions[2] = a_data[(int)CSVColumns.Level2];
		}
	}

	public static void ReadFromString(string a_string)
	{
		List<SkillTooltipTextStat> statsList = new List<SkillTooltipTextStat>();
		statsById = new Dictionary<SkillType, SkillTooltipTextStat>();

		string input = a_string.Replace("\r\n", "\n"); 
		string[] lines = input.Split('\n');

		// Starts at 1 to skip the header row.
		for (int i = 1; i < lines.Length; i++)
		{
			string line = lines[i];

			if(!string.IsNullOrEmpty(line.Trim()))
			{
				string[] cols = line.Split('\t');

				SkillTooltipTextStat tooltipTextStat = new SkillTooltipTextStat(cols);
				statsList.Add(tooltipTextStat);
				// A repeated skill type throws here, and stats then keeps its previous value.
				statsById.Add(tooltipTextStat.Skill, tooltipTextStat);
			}
		}

		stats = statsList.ToArray();
	}
}
