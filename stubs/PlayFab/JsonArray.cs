// Stand-in for the PlayFab SDK's PlayFab.Json.JsonArray: a parsed JSON array.
using System.Collections.Generic;

namespace PlayFab.Json
{
	public class JsonArray : List<object>
	{
	}
}
