using System.Collections.Generic;

/// <summary>
/// Usage counts gathered for the log stash; created on first use.
/// </summary>
public class LogStashData
{
	private static LogStashData instance;
	public static LogStashData Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LogStashData();
			}
			return instance;
		}
	}

	public Dictionary<string, int> skillUses = new Dictionary<string, int>();

	public void UseSkill(string a_skillName)
	{
		int uses;
		skillUses.TryGetValue(a_skillName, out uses);
		skillUses[a_skillName] = uses + 1;
	}
}
