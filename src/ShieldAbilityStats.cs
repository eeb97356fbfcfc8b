/*
 * Per-level shield stats holding cooldown and duration, loaded into allStats by ReadString.
 */
using UnityEngine;

public class ShieldAbilityStats : AbilityStats
{
	public static LevelStats[] allStats;

	public class LevelStats : AbilityStats.LevelStats
	{
		// Constants
		private enum CSVColumns
		{
			Level,
			Cooldown,
			Duration
		}

		// Public
		public float duration;

		public override void Initialise(string[] a_data)
		{
			base.Initialise(a_data);
			Helpers.ReadFloat(a_data, (int)CSVColumns.Duration, out duration);
		}
	}

	public static void ReadStatsFromString(string a_string)
	{
		ReadString(a_string, out allStats);
	}

	public static float GetCooldown(int a_level)
	{
		return allStats[a_level - 1].cooldown;
	}

	public static float GetDuration(int a_level)
	{
		// Level 1 maps to index 0; allStats is null until ReadStatsFromString has run, and a level
		// outside the table throws.
		return allStats[a_level - 1].duration;
	}
}
