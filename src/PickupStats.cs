using System.Collections.Generic;

/// <summary>
/// Per pickup type: the amount it gives (health points, or the shield's damage reduction as a
/// fraction) and the seconds it takes to come back once collected.
/// </summary>
public class PickupStats
{
	public static Dictionary<Pickup.Types, PickupInfo> allPickupStats;

	public class PickupInfo
	{
		public float amount;
		public float respawnTime;
	}

	private enum CSVColumns
	{
		Type,
		Amount,
		RespawnTime
	}

	public static void ReadFromString(string a_string)
	{
		allPickupStats = new Dictionary<Pickup.Types, PickupInfo>();
		foreach (string[] cols in Helpers.ReadRows(a_string))
		{
			PickupInfo info = new PickupInfo();
			Helpers.ReadFloat(cols, (int)CSVColumns.Amount, out info.amount);
			Helpers.ReadFloat(cols, (int)CSVColumns.RespawnTime, out info.respawnTime);
			allPickupStats.Add(Helpers.ParseEnum<Pickup.Types>(cols[(int)CSVColumns.Type]), info);
		}
	}
}
