using UnityEngine;

/// <summary>
/// Holds the menu screens that other scripts reach through the single instance.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public static MenuManager instance;

    public SearchForGameScreen searchForGameScreen;
    public UpgradesScreen upgradesScreen;

    private void Awake()
    {
        instance = this;
    }
}
