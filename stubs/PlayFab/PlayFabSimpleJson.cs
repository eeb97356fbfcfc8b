// Stand-in for the PlayFab SDK's PlayFab.Json.PlayFabSimpleJson, done with System.Text.Json. Parsed
// values come as SimpleJson gives them: string, long or double, bool, null, JsonObject, JsonArray.
using System.Text.Json;

namespace PlayFab.Json
{
	public static class PlayFabSimpleJson
	{
		internal static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string SerializeObject(object a_json)
		{
			return JsonSerializer.Serialize(a_json, options);
		}

		public static T DeserializeObject<T>(string a_json)
		{
			using (JsonDocument document = JsonDocument.Parse(a_json))
			{
				object value = ToObject(document.RootElement);
				return value is T result ? result : JsonSerializer.Deserialize<T>(a_json, options);
			}
		}

		private static object ToObject(JsonElement a_element)
		{
			switch (a_element.ValueKind)
			{
				case JsonValueKind.Object:
					JsonObject jsonObject = new JsonObject();
					foreach (JsonProperty property in a_element.EnumerateObject())
					{
						jsonObject[property.Name] = ToObject(property.Value);
					}
					return jsonObject;
				case JsonValueKind.Array:
					JsonArray jsonArray = new JsonArray();
					foreach (JsonElement item in a_element.EnumerateArray())
					{
						jsonArray.Add(ToObject(item));
					}
					return jsonArray;
				case JsonValueKind.String:
					return a_element.GetString();
				case JsonValueKind.Number:
					return a_element.TryGetInt64(out long number) ? number : (object)a_element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
