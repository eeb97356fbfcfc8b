/// <summary>
/// Static fields for the screen orientation and an app key and secret, settable anywhere.
/// </summary>
public class KTSettings
{
    public enum KTScreenOrientation
    {
        Auto,
        Portrait,
        Landscape
    }

    /// <summary>
    /// Unassigned, so it starts as Auto, the enum's zero value.
    /// </summary>
    static public KTScreenOrientation ScreenOrientation;

    public static string AppKey = "YOUR_APP_KEY";

    public static string AppSecret = "YOUR_APP_SECRET";
}
