using System.Collections.Generic;

/// <summary>
/// Cosmetic packs: the hat, tail and face ids a pack puts on the blob, empty where the pack leaves
/// that slot to the player's own choice. The first row is the default pack.
/// </summary>
public class PackItemStats
{
	public static PackItemStat[] packItemStats;

	public class PackItemStat
	{
		private enum CSVColumns
		{
			PackID,
			Hat,
			Tail,
			Face
		}

		public string packID;
		public string hat;
		public string tail;
		public string face;

		public PackItemStat(string[] a_data)
		{
			packID = a_data[(int)CSVColumns.PackID];
			hat = a_data[(int)CSVColumns.Hat];
			tail = a_data[(int)CSVColumns.Tail];
			face = a_data[(int)CSVColumns.Face];
		}
	}

	/// <summary>
	/// The pack with that id, else the default (first) pack.
	/// </summary>
	public static PackItemStat GetStatByID(string a_packID)
	{
		return System.Array.Find(packItemStats, a_stat => a_stat.packID == a_packID) ?? packItemStats[0];
	}

	public static void ReadFromString(string a_string)
	{
		List<PackItemStat> statsList = new List<PackItemStat>();

		foreach (string[] cols in Helpers.ReadRows(a_string))
		{
			statsList.Add(new PackItemStat(cols));
		}

		packItemStats = statsList.ToArray();
	}
}
