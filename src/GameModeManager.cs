using UnityEngine;

/// <summary>
/// The mode of the current match, and whether it is the tutorial.
/// </summary>
public class GameModeManager : MonoBehaviour
{
	public enum GameMode
	{
		FREE_FOR_ALL,
		TEAM_2V2,
		TEAM_5V5,
		OFFLINE_BOTS
	}

	public static GameModeManager instance;

	public GameMode gameMode;
	public bool inTutorial;

	/// <summary>
	/// Allies share a team only in the team modes.
	/// </summary>
	public bool teamsEnabled { get { return gameMode == GameMode.TEAM_2V2 || gameMode == GameMode.TEAM_5V5; } }

	void Awake()
	{
		instance = this;
	}
}
