/// <summary>
/// The panels ChestFadeOut can fade to; the value indexes its panels array.
/// </summary>
public enum PanelID
{
    MainMenu
}
