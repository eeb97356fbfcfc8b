/*
 * Holds the counter ability's per-level stats, parsed by the shared ReadString into allStats and
 * read back one column at a time by player level.
 */
using UnityEngine;

public class CounterAbilityStats : AbilityStats
{
	public static LevelStats[] allStats;

	public class LevelStats : AbilityStats.LevelStats
	{
		// Constants
		private enum CSVColumns
		{
			/// <summary>
			/// Positions must match the field order in each data row: Duration is field 2,
			/// StunDuration 3 and Damage 4.
			/// </summary>
			Level,
			Cooldown,
			Duration,
			StunDuration,
			Damage,
		}

		// Public
		public float duration;
		public float stunDuration;
		public float damage;

		public override void Initialise(string[] a_data)
		{
			base.Initialise(a_data);
			Helpers.ReadFloat(a_data, (int)CSVColumns.Duration, out duration);
			Helpers.ReadFloat(a_data, (int)CSVColumns.StunDuration, out stunDuration);
			Helpers.ReadFloat(a_data, (int)CSVColumns.Damage, out damage);
		}
	}

	public static void ReadStatsFromString(string a_string)
	{
		ReadString(a_string, out allStats);
	}

	public static float GetCooldown(int a_level)
	{
		// Levels are 1-based, so level 1 reads index 0; level 0 or a level past the last row
		// throws, as does any call before ReadStatsFromString has filled allStats.
		return allStats[a_level - 1].cooldown;
	}

	public static float GetDuration(int a_level)
	{
		return allStats[a_level - 1].duration;
	}

	public static float GetStunDuration(int a_level)
	{
		return allStats[a_level - 1].stunDuration;
	}

	public static float GetDamage(int a_level)
	{
		return allStats[a_level - 1].damage;
	}
}
