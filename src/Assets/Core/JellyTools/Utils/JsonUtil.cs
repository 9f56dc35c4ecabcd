/*
 * Thin wrappers over Json.NET's JsonConvert with its default settings, for turning any value into
 * JSON and back.
 */
using Newtonsoft.Json;

namespace JellyTools.Utils
{
	public static class JsonUtil
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value);
		}

		public static T Deserialize<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json);
		}
	}
}
