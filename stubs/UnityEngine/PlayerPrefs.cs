// Stand-in for UnityEngine.PlayerPrefs: kept in memory and in PlayerPrefs.txt beside the assembly,
// loaded on first use and written by Save (and on quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> sValues;

		private static string FilePath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
		}

		private static Dictionary<string, string> Values
		{
			get
			{
				if (sValues == null)
				{
					sValues = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							string[] parts = line.Split('\t');
							if (parts.Length == 2)
								sValues[Uri.UnescapeDataString(parts[0])] = Uri.UnescapeDataString(parts[1]);
						}
					}
				}
				return sValues;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			string value;
			int result;
			// Values are kept as text, so GetInt also parses a number stored by SetString, while
			// Unity keeps each value's type.
			return Values.TryGetValue(key, out value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static string GetString(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values)
				lines.Add(Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(pair.Value));
			File.WriteAllLines(FilePath, lines);
		}
	}
}
