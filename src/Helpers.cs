using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Small shared helpers: reading title data columns, enum parsing and hierarchy work.
/// </summary>
public static class Helpers
{
	public static Vector3 Vec3Zero = Vector3.zero;

	/// <summary>
	/// Parses the enum value named by the text, ignoring surrounding whitespace; throws on an unknown
	/// name.
	/// </summary>
	public static T ParseEnum<T>(string a_value)
	{
		return (T)System.Enum.Parse(typeof(T), a_value.Trim());
	}

	/// <summary>
	/// Reads the column as a float written with '.' decimals whatever the machine's culture; text
	/// that is not a number gives 0 and false.
	/// </summary>
	public static bool ReadFloat(string[] a_cols, int a_index, out float a_value)
	{
		return float.TryParse(a_cols[a_index], NumberStyles.Float, CultureInfo.InvariantCulture, out a_value);
	}

	public static bool ReadInt(string[] a_cols, int a_index, out int a_value)
	{
		return int.TryParse(a_cols[a_index], NumberStyles.Integer, CultureInfo.InvariantCulture, out a_value);
	}

	/// <summary>
	/// The tab-separated rows of a title data table: the header row and blank lines are skipped.
	/// </summary>
	public static List<string[]> ReadRows(string a_data)
	{
		List<string[]> rows = new List<string[]>();
		string[] lines = a_data.Replace("\r\n", "\n").Split('\n');
		for (int i = 1; i < lines.Length; i++)
		{
			if (!string.IsNullOrEmpty(lines[i].Trim()))
			{
				rows.Add(lines[i].Split('\t'));
			}
		}
		return rows;
	}

	/// <summary>
	/// Destroys every child object; as Destroy waits for the end of the frame, the children are still
	/// counted until then.
	/// </summary>
	public static void RemoveAllChildren(Transform a_parent)
	{
		for (int i = 0; i < a_parent.childCount; i++)
		{
			Object.Destroy(a_parent.GetChild(i).gameObject);
		}
	}

	public static void SetLayerRecursively(GameObject a_object, int a_layer)
	{
		a_object.layer = a_layer;
		for (int i = 0; i < a_object.transform.childCount; i++)
		{
			SetLayerRecursively(a_object.transform.GetChild(i).gameObject, a_layer);
		}
	}

	public static bool ArrayContains<T>(T[] a_array, T a_item)
	{
		return System.Array.IndexOf(a_array, a_item) >= 0;
	}
}
