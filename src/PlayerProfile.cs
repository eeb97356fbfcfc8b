using UnityEngine;

/// <summary>
/// The local player's profile stats, kept in PlayerPrefs.
/// </summary>
public static class PlayerProfile
{
	public enum Stats
	{
		Level,
		HasPlayedTutorial
	}

	/// <summary>
	/// Level starts at 1 and HasPlayedTutorial at 0 until they are saved.
	/// </summary>
	public static int GetStat(Stats a_stat)
	{
		if (a_stat == Stats.Level)
		{
			return PlayerPrefs.GetInt(StaticStrings.PlayerPrefsKeys.level, 1);
		}
		return PlayerPrefs.GetInt(StaticStrings.PlayerPrefsKeys.hasPlayedTutorial, 0);
	}
}
