// Plain stand-in of Unity's engine API (UnityEngine): PlayerPrefs, kept in memory and in PlayerPrefs.txt under persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
		static bool s_loaded;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		// One line per key: type letter, tab, escaped key, tab, escaped value.
		static Dictionary<string, object> Values
		{
			get
			{
				if (!s_loaded)
				{
					s_loaded = true;
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							string[] p = line.Split('\t');
							if (p.Length != 3) continue;
							string key = Uri.UnescapeDataString(p[1]), val = Uri.UnescapeDataString(p[2]);
							if (p[0] == "i") s_values[key] = int.Parse(val, CultureInfo.InvariantCulture);
							else if (p[0] == "f") s_values[key] = float.Parse(val, CultureInfo.InvariantCulture);
							else s_values[key] = val;
						}
				}
				return s_values;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		/// <summary>
		/// Values reach the file only through this call; Unity also writes PlayerPrefs to disk by
		/// itself when the application quits.
		/// </summary>
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string val = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(val)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, sb.ToString());
		}

		internal static void Reset()
		{
			s_values.Clear();
			s_loaded = true;
			if (File.Exists(FilePath))
				File.Delete(FilePath);
		}
	}
}
