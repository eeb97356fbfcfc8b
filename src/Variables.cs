/*
 * Builds a name-to-float table from text, replacing any earlier one; a repeated name throws.
 * GetFloat throws before the first load or on an unknown name.
 */
using System.Collections.Generic;

/// <summary>
/// Named tuning values, one Name/Value row each (e.g. KillstreakTimer).
/// </summary>
public class Variables
{
	private enum CSVColumns
	{
		Name,
		Value
	}

	private static Dictionary<string, float> values;

	public static void ReadFromString(string a_string)
	{
		values = new Dictionary<string, float>();
		foreach (string[] cols in Helpers.ReadRows(a_string))
		{
			float value;
			Helpers.ReadFloat(cols, (int)CSVColumns.Value, out value);
			values.Add(cols[(int)CSVColumns.Name], value);
		}
	}

	public static float GetFloat(string a_name)
	{
		return values[a_name];
	}
}
