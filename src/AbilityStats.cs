using System.Collections.Generic;

/// <summary>
/// Base of the per-level ability tables: a header row, then one tab-separated row per level
/// starting with the level and its cooldown.
/// </summary>
public class AbilityStats
{
	public class LevelStats
	{
		private enum CSVColumns
		{
			Level,
			Cooldown
		}

		public int level;
		public float cooldown;

		public virtual void Initialise(string[] a_data)
		{
			Helpers.ReadInt(a_data, (int)CSVColumns.Level, out level);
			Helpers.ReadFloat(a_data, (int)CSVColumns.Cooldown, out cooldown);
		}
	}

	/// <summary>
	/// Each row lands at index level - 1, so the rows may come in any order but must cover the
	/// levels from 1 without a gap.
	/// </summary>
	protected static void ReadString<T>(string a_data, out T[] a_stats) where T : LevelStats, new()
	{
		List<string[]> rows = Helpers.ReadRows(a_data);
		a_stats = new T[rows.Count];
		foreach (string[] cols in rows)
		{
			T levelStats = new T();
			levelStats.Initialise(cols);
			a_stats[levelStats.level - 1] = levelStats;
		}
	}
}
