using System.Collections.Generic;
using PlayFab.ClientModels;

/// <summary>
/// Meta upgrade levels bought for each skill: one row per skill and level, with the catalog item that
/// unlocks the level and the percent modifier it gives.
/// </summary>
public class MetaSkillsStats
{
	private static List<MetaSkillStat> stats;

	private class MetaSkillStat
	{
		private enum CSVColumns
		{
			SkillType,
			Level,
			ItemId,
			Modifier
		}

		public SkillType type;
		public int level;
		public string itemId;
		public float modifier;

		public MetaSkillStat(string[] a_data)
		{
			type = Helpers.ParseEnum<SkillType>(a_data[(int)CSVColumns.SkillType]);
			Helpers.ReadInt(a_data, (int)CSVColumns.Level, out level);
			itemId = a_data[(int)CSVColumns.ItemId];
			Helpers.ReadFloat(a_data, (int)CSVColumns.Modifier, out modifier);
		}
	}

	public static void ReadFromString(string a_data)
	{
		stats = new List<MetaSkillStat>();
		foreach (string[] cols in Helpers.ReadRows(a_data))
		{
			stats.Add(new MetaSkillStat(cols));
		}
	}

	/// <summary>
	/// Null at level 0 and past the top level, as no row has those levels.
	/// </summary>
	public static CatalogItem GetPlayfabCatalogItem(SkillType a_type, int a_level)
	{
		MetaSkillStat stat = stats.Find(a_stat => a_stat.type == a_type && a_stat.level == a_level);
		return stat == null ? null : PlayfabManager.instance.GetCatalogItem(stat.itemId);
	}

	/// <summary>
	/// The highest level whose catalog item the player owns, 0 when none is owned.
	/// </summary>
	public static int GetOwnedLevel(SkillType a_type)
	{
		int ownedLevel = 0;
		foreach (MetaSkillStat stat in stats)
		{
			if (stat.type == a_type && stat.level > ownedLevel && PlayfabManager.instance.GetInventoryItem(stat.itemId) != null)
			{
				ownedLevel = stat.level;
			}
		}
		return ownedLevel;
	}

	/// <summary>
	/// The level's modifier in percent; 0 at level 0.
	/// </summary>
	public static float GetModifier(SkillType a_type, int a_level)
	{
		MetaSkillStat stat = stats.Find(a_stat => a_stat.type == a_type && a_stat.level == a_level);
		return stat == null ? 0f : stat.modifier;
	}

	public static int GetMaxLevel(SkillType a_type)
	{
		int maxLevel = 0;
		foreach (MetaSkillStat stat in stats)
		{
			if (stat.type == a_type && stat.level > maxLevel)
			{
				maxLevel = stat.level;
			}
		}
		return maxLevel;
	}
}
