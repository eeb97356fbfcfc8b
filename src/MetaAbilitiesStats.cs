using System.Collections.Generic;
using UnityEngine;
using Warrior.Ability;

/// <summary>
/// Meta upgrade levels bought for each ability: one row per ability and level (levels in rising order),
/// with the catalog item that unlocks the level and the percent modifier it gives.
/// </summary>
public class MetaAbilitiesStats
{
	public static Dictionary<EAbilityType, MetaAbilityStat> sortedStats;

	private enum CSVColumns
	{
		Ability,
		Level,
		ItemId,
		Modifier
	}

	public class MetaAbilityStat
	{
		public EAbilityType type;
		/// <summary>
		/// Loaded from Resources as "Ability_" + type.
		/// </summary>
		public Sprite iconSprite;
		/// <summary>
		/// Index 0 holds level 1.
		/// </summary>
		public List<string> itemIds = new List<string>();
		public List<float> modifiers = new List<float>();

		public MetaAbilityStat(EAbilityType a_type)
		{
			type = a_type;
			iconSprite = Resources.Load<Sprite>("Ability_" + a_type);
		}
	}

	public static void ReadFromString(string a_data)
	{
		sortedStats = new Dictionary<EAbilityType, MetaAbilityStat>();
		foreach (string[] cols in Helpers.ReadRows(a_data))
		{
			EAbilityType type = Helpers.ParseEnum<EAbilityType>(cols[(int)CSVColumns.Ability]);
			if (!sortedStats.ContainsKey(type))
			{
				sortedStats.Add(type, new MetaAbilityStat(type));
			}
			float modifier;
			Helpers.ReadFloat(cols, (int)CSVColumns.Modifier, out modifier);
			sortedStats[type].itemIds.Add(cols[(int)CSVColumns.ItemId]);
			sortedStats[type].modifiers.Add(modifier);
		}
	}

	/// <summary>
	/// The highest level whose catalog item the player owns, 0 when none is owned.
	/// </summary>
	public static int GetOwnedLevel(EAbilityType a_type)
	{
		List<string> itemIds = sortedStats[a_type].itemIds;
		for (int level = itemIds.Count; level > 0; level--)
		{
			if (PlayfabManager.instance.GetInventoryItem(itemIds[level - 1]) != null)
			{
				return level;
			}
		}
		return 0;
	}

	/// <summary>
	/// The level's modifier in percent; 0 at level 0.
	/// </summary>
	public static float GetModifier(EAbilityType a_type, int a_level)
	{
		return a_level == 0 ? 0f : sortedStats[a_type].modifiers[a_level - 1];
	}
}
