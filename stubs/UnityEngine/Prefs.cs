// Stand-in for the Unity engine's PlayerPrefs: ints, floats and strings kept in one JSON file in PlayerPrefs.Folder,
// read lazily and written on Save (the host saves them at quit, as Unity does), so they survive a restart.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string folder = Path.Combine(Path.GetTempPath(), "unity-standin", "prefs");
		static Dictionary<string, object> values;

		/// The folder of the prefs file (a setting); changing it reads the file there on next use.
		public static string Folder { get { return folder; } set { folder = value; values = null; } }
		static string FilePath { get { return Path.Combine(folder, "playerprefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (KeyValuePair<string, JToken> p in JObject.Parse(File.ReadAllText(FilePath)))
						values[p.Key] = p.Value.Type == JTokenType.Integer ? (object)(int)p.Value : p.Value.Type == JTokenType.Float ? (object)(float)p.Value : (string)p.Value;
				return values;
			}
		}

		static void Set(string key, object value)
		{
			object old;
			if (Values.TryGetValue(key, out old) && Equals(old, value)) return;
			values[key] = value;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			JObject o = new JObject();
			foreach (KeyValuePair<string, object> p in Values) o[p.Key] = JToken.FromObject(p.Value);
			Directory.CreateDirectory(folder);
			string tmp = FilePath + ".tmp";
			File.WriteAllText(tmp, o.ToString());
			File.Move(tmp, FilePath, true);
		}
	}
}
