// Stand-in for the PlayFab SDK's PlayFabErrorCode: the errors the in-memory backend reports.
namespace PlayFab
{
	public enum PlayFabErrorCode { AccountNotFound, NotAuthenticated, ItemNotFound, InsufficientFunds }
}
