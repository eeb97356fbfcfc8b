using System.Collections.Generic;

/// <summary>
/// Stats per player level, one row per level from level 1 up to the maximum.
/// </summary>
public class PlayerStats
{
	public static PlayerStat[] stats;

	public class PlayerStat
	{
		private enum CSVColumns
		{
			Level,
			MaxHealth
		}

		public int Level;
		public float MaxHealth;

		public PlayerStat(string[] a_data)
		{
			Helpers.ReadInt(a_data, (int)CSVColumns.Level, out Level);
			Helpers.ReadFloat(a_data, (int)CSVColumns.MaxHealth, out MaxHealth);
		}
	}

	public static void ReadFromString(string a_string)
	{
		List<PlayerStat> statsList = new List<PlayerStat>();
		foreach (string[] cols in Helpers.ReadRows(a_string))
		{
			statsList.Add(new PlayerStat(cols));
		}

		stats = statsList.ToArray();
	}

	public static int GetMaxPlayerLevel()
	{
		return stats.Length;
	}

	/// <summary>
	/// Rows are in level order, so level N is row N - 1.
	/// </summary>
	public static float GetMaxHealth(int a_level)
	{
		return stats[a_level - 1].MaxHealth;
	}
}
