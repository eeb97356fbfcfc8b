/// <summary>
/// The flag of the match: whoever last collected the flag pickup holds it.
/// </summary>
public static class Flag
{
	public static Player playerHoldingFlag;
}
