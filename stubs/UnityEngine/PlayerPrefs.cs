// Stand-in for Unity's PlayerPrefs: kept in memory for the life of the process.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, int> prefs = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			int v;
			return prefs.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
		public static void Save() { }
	}
}
