/// <summary>
/// The font size used once a number reaches characterNumber characters.
/// </summary>
[System.Serializable]
public class FontSizePerCharacters
{
    public int characterNumber;
    public int fontSize;
}
