/*
 * Per-level heal stats for the heal ability, loaded through ReadString and looked up by 1-based
 * level.
 */
using UnityEngine;

public class HealAbilityStats : AbilityStats
{
	public static LevelStats[] allStats;

	public class LevelStats : AbilityStats.LevelStats
	{
		// Constants
		private enum CSVColumns
		{
			Level,
			Cooldown,
			HealPercent
		}

		// Public
		public float healPercent;

		public override void Initialise(string[] a_data)
		{
			base.Initialise(a_data);
			Helpers.ReadFloat(a_data, (int)CSVColumns.HealPercent, out healPercent);
			// The sheet stores whole percentages, so 25 becomes 0.25, the fraction of max health
			// that HealAbility restores.
			healPercent *= 0.01f;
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

	public static float GetHealPercent(int a_level)
	{
		return allStats[a_level - 1].healPercent;
	}
}
