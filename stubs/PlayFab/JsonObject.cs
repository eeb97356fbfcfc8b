// Stand-in for the PlayFab SDK's PlayFab.Json.JsonObject: a parsed JSON object.
using System.Collections.Generic;

namespace PlayFab.Json
{
	public class JsonObject : Dictionary<string, object>
	{
	}
}
