// Stand-in for the XPlugin JSON library (XPlugin.Data.Json.JObject) used by SDKManager and BillingManager: a thin layer
// over Newtonsoft's JObject with the Opt* readers.
using System;
using Newtonsoft.Json.Linq;

namespace XPlugin.Data.Json
{
	public class JObject : Newtonsoft.Json.Linq.JObject
	{
		public JObject()
		{
		}

		JObject(Newtonsoft.Json.Linq.JObject other) : base(other)
		{
		}

		public static new JObject Parse(string json)
		{
			return new JObject(Newtonsoft.Json.Linq.JObject.Parse(json));
		}
	}

	public static class JTokenOpt
	{
		// Reads a number or a name; a missing or unknown value gives def.
		public static T OptEnum<T>(this JToken token, T def) where T : struct
		{
			T value;
			return token != null && Enum.TryParse<T>(token.ToString(), out value) ? value : def;
		}

		public static string OptString(this JToken token, string def = "")
		{
			return token == null || token.Type == JTokenType.Null ? def : token.ToString();
		}
	}
}
