// Stand-in for Unity's PlayerPrefs: the keys live in PlayerPrefs.txt in the working folder, so that
// they survive a restart as on a device.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> prefs;

		/// <summary>Every saved key, for the host to show.</summary>
		public static IReadOnlyDictionary<string, object> All => Prefs;

		static Dictionary<string, object> Prefs => prefs ??= Read();

		public static int GetInt(string key) => Prefs.TryGetValue(key, out object value) && value is int i ? i : 0;

		public static float GetFloat(string key) => Prefs.TryGetValue(key, out object value) && value is float f ? f : 0;

		public static void SetInt(string key, int value) => Set(key, value);

		public static void SetFloat(string key, float value) => Set(key, value);

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		/// <summary>
		/// Each set and DeleteAll in this stub rewrite the whole file at once, unlike Unity, which
		/// keeps changes in memory until PlayerPrefs.Save is called or the application quits.
		/// </summary>
		static void Set(string key, object value)
		{
			Prefs[key] = value;
			Save();
		}

		static void Save() => File.WriteAllLines(FileName, Prefs.Select(p => string.Join("\t", p.Key, p.Value is int ? "int" : "float", ((System.IFormattable)p.Value).ToString(null, CultureInfo.InvariantCulture))));

		static Dictionary<string, object> Read()
		{
			var read = new Dictionary<string, object>();
			foreach (string[] line in File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('\t')) : Enumerable.Empty<string[]>())
			{
				read[line[0]] = line[1] == "int" ? int.Parse(line[2], CultureInfo.InvariantCulture) : float.Parse(line[2], CultureInfo.InvariantCulture);
			}
			return read;
		}
	}
}
