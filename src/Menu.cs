using UnityEngine;

/// <summary>
/// The main menu's play buttons: each starts the search for a match of its mode.
/// </summary>
public class Menu : MonoBehaviour
{
    public void PlayFreeForAll()
    {
        Play(GameModeManager.GameMode.FREE_FOR_ALL);
    }

    public void Play2v2()
    {
        Play(GameModeManager.GameMode.TEAM_2V2);
    }

    public void Play5v5()
    {
        Play(GameModeManager.GameMode.TEAM_5V5);
    }

    public void PlayOffline()
    {
        Play(GameModeManager.GameMode.OFFLINE_BOTS);
    }

    private void Play(GameModeManager.GameMode a_gameMode)
    {
        SearchForGameScreen searchForGameScreen = MenuManager.instance.searchForGameScreen;
        searchForGameScreen.SetGameMode(a_gameMode);
        searchForGameScreen.StartSearch();
    }
}
