/// <summary>
/// The player's currencies.
/// </summary>
public class Inventory
{
    /// <summary>
    /// PowerBlobs is PlayFab's virtual currency "PG" (power gel).
    /// </summary>
    public enum CurrencyTypes
    {
        PowerBlobs
    }
}
