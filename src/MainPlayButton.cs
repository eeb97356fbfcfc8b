/*
 * Holds the main menu's chosen game mode. It restores the mode from PlayerPrefs on Start and
 * changes it from the popup buttons. It mirrors the mode into the label, the popups and the search
 * screen, then saves it. StartGame calls the matching Menu play method.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainPlayButton : MonoBehaviour
{
    private const string playerPrefsKey = "DefaultGameModeSelected";

    [Header("Hierarchy")]
    [SerializeField]
    private Text gameTypeText;

    [SerializeField]
    private Menu parentMainMenu;

    [SerializeField]
    private GameObject popupButtonFreeForAll;

    [SerializeField]
    private GameObject popupButton2v2;

    [SerializeField]
    private GameObject popupButton5v5;

    [SerializeField]
    private GameObject popupButtonOfflineBots;

    [Header("Game Mode Names")]
    [SerializeField]
    private string[] gameModeNames;

    private GameModeManager.GameMode gameMode;

    private void Start()
    {
        // Falls back to TEAM_2V2 when nothing is saved. The stored int is cast straight back to
        // the enum.
        SetGameMode((GameModeManager.GameMode)PlayerPrefs.GetInt(playerPrefsKey, (int)GameModeManager.GameMode.TEAM_2V2));
    }

    public void SetGameModeFreeForAll()
    {
        SetGameMode(GameModeManager.GameMode.FREE_FOR_ALL);
    }

    public void SetGameMode2v2()
    {
        SetGameMode(GameModeManager.GameMode.TEAM_2V2);
    }

    public void SetGameMode5v5()
    {
        SetGameMode(GameModeManager.GameMode.TEAM_5V5);
    }

    public void SetGameModeOffline()
    {
        SetGameMode(GameModeManager.GameMode.OFFLINE_BOTS);
    }

    private void SetGameMode(GameModeManager.GameMode a_gameMode)
    {
        gameMode = a_gameMode;
        // The names are indexed by the enum's int value, so the array must follow the enum's order
        // and cover every mode.
        gameTypeText.text = gameModeNames[(int)gameMode];

        // Each popup button is hidden only for the current mode, so the popup offers just the
        // other choices.
        popupButtonFreeForAll.SetActive(gameMode != GameModeManager.GameMode.FREE_FOR_ALL);
        popupButton2v2.SetActive(gameMode != GameModeManager.GameMode.TEAM_2V2);
        popupButton5v5.SetActive(gameMode != GameModeManager.GameMode.TEAM_5V5);
        popupButtonOfflineBots.SetActive(gameMode != GameModeManager.GameMode.OFFLINE_BOTS);

        MenuManager.instance.searchForGameScreen.SetGameMode(gameMode);

        // The mode is saved on every change, including the one from Start, so the next launch
        // reopens on the last choice.
        PlayerPrefs.SetInt(playerPrefsKey, (int)gameMode);
        PlayerPrefs.Save();
    }

    public void StartGame()
    {
        switch (gameMode)
        {
            case GameModeManager.GameMode.FREE_FOR_ALL:
                parentMainMenu.PlayFreeForAll();
                break;
            case GameModeManager.GameMode.TEAM_2V2:
                parentMainMenu.Play2v2();
                break;
            case GameModeManager.GameMode.TEAM_5V5:
                parentMainMenu.Play5v5();
                break;
            case GameModeManager.GameMode.OFFLINE_BOTS:
                parentMainMenu.PlayOffline();
                break;
            default:
                // This is reached by any mode without a case, such as an int read from PlayerPrefs
                // that matches none of the four.
                throw new UnityException("Unhandled Game Mode " + gameMode);
        }
    }
}
