using System.Collections.Generic;

/// <summary>
/// One row per medal: its id, its type and up to two thresholds whose meaning depends on the type.
/// </summary>
public class MedalTypesStats
{
	public static MedalTypesStat[] stats;

	public class MedalTypesStat
	{
		private enum CSVColumns
		{
			MedalId,
			MedalType,
			Value1,
			Value2
		}

		public string MedalId;
		public MedalTypes MedalType;
		public float Value1;
		public float Value2;

		public MedalTypesStat(string[] a_data)
		{
			MedalId = a_data[(int)CSVColumns.MedalId];
			MedalType = Helpers.ParseEnum<MedalTypes>(a_data[(int)CSVColumns.MedalType]);
			Helpers.ReadFloat(a_data, (int)CSVColumns.Value1, out Value1);
			Helpers.ReadFloat(a_data, (int)CSVColumns.Value2, out Value2);
		}
	}

	public static void ReadFromString(string a_string)
	{
		List<MedalTypesStat> statsList = new List<MedalTypesStat>();
		foreach (string[] cols in Helpers.ReadRows(a_string))
		{
			statsList.Add(new MedalTypesStat(cols));
		}

		stats = statsList.ToArray();
	}
}
