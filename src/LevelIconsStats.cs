using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rank shown for an Elo rating: one row per rank in rising MinElo order, with its name, level
/// text, text colour (0 to 1 channels) and the icon type of its icon in Global.settings.rankIcons.
/// </summary>
public class LevelIconsStats
{
	private static List<LevelIcon> levelIcons;

	private enum CSVColumns
	{
		MinElo,
		RankName,
		Level,
		IconType,
		Red,
		Green,
		Blue
	}

	public class LevelIcon
	{
		public int minElo;
		public string rankName;
		public string level;
		public Color textColour;
		public string iconType;

		/// <summary>
		/// Looked up when asked for, so the settings asset is not needed while the data is read.
		/// </summary>
		public GameObject icon
		{
			get { return System.Array.Find(Global.settings.rankIcons, a_rankIcon => a_rankIcon.iconType == iconType).icon; }
		}

		public LevelIcon(string[] a_data)
		{
			Helpers.ReadInt(a_data, (int)CSVColumns.MinElo, out minElo);
			rankName = a_data[(int)CSVColumns.RankName];
			level = a_data[(int)CSVColumns.Level];
			iconType = a_data[(int)CSVColumns.IconType];
			float red, green, blue;
			Helpers.ReadFloat(a_data, (int)CSVColumns.Red, out red);
			Helpers.ReadFloat(a_data, (int)CSVColumns.Green, out green);
			Helpers.ReadFloat(a_data, (int)CSVColumns.Blue, out blue);
			textColour = new Color(red, green, blue);
		}
	}

	public static void ReadFromString(string a_data)
	{
		levelIcons = new List<LevelIcon>();
		foreach (string[] cols in Helpers.ReadRows(a_data))
		{
			levelIcons.Add(new LevelIcon(cols));
		}
	}

	/// <summary>
	/// The highest rank whose MinElo is not above a_elo, among the first a_maxRank ranks; the lowest
	/// rank for an Elo below them all.
	/// </summary>
	public static LevelIcon GetLevelIconStatsForElo(int a_elo, int a_maxRank)
	{
		int rankCount = Mathf.Min(a_maxRank, levelIcons.Count);
		int index = 0;
		while (index + 1 < rankCount && levelIcons[index + 1].minElo <= a_elo)
		{
			index++;
		}
		return levelIcons[index];
	}
}
