// Stand-in for the PlayFab SDK's PlayFabError, the argument of every error callback.
namespace PlayFab
{
	public class PlayFabError
	{
		public PlayFabErrorCode Error;
		public string ErrorMessage;

		public string GenerateErrorReport()
		{
			return Error + ": " + ErrorMessage;
		}
	}
}
