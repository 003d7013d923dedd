// Stand-in for the Unity engine's PlayerPrefs: kept in memory and, where the environment variable
// PLAYERPREFS names a file, loaded from it and written back on each Set (one key=value a line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly string file = Environment.GetEnvironmentVariable ("PLAYERPREFS");
		public static readonly SortedDictionary<string, string> values = load ();

		public static int GetInt (string key)
		{
			return int.TryParse (GetString (key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : 0;
		}

		public static float GetFloat (string key)
		{
			return float.TryParse (GetString (key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0;
		}

		public static string GetString (string key)
		{
			return values.TryGetValue (key, out string value) ? value : "";
		}

		public static void SetInt (string key, int value)
		{
			SetString (key, value.ToString (CultureInfo.InvariantCulture));
		}

		public static void SetFloat (string key, float value)
		{
			SetString (key, value.ToString ("R", CultureInfo.InvariantCulture));
		}

		public static void SetString (string key, string value)
		{
			values[key] = value;
			// Writes the file on every Set, where Unity writes at quit or on PlayerPrefs.Save.
			save ();
		}

		public static void DeleteAll ()
		{
			values.Clear ();
			save ();
		}

		static SortedDictionary<string, string> load ()
		{
			SortedDictionary<string, string> loaded = new SortedDictionary<string, string> ();
			if (file != null && File.Exists (file))
				foreach (string line in File.ReadAllLines (file).Where (l => l.Contains ('=')))
					loaded[line.Substring (0, line.IndexOf ('='))] = line.Substring (line.IndexOf ('=') + 1);
			return loaded;
		}

		static void save ()
		{
			if (file != null)
				File.WriteAllLines (file, values.Select (pair => pair.Key + "=" + pair.Value));
		}
	}
}
