// A plain stand-in for Unity's PlayerPrefs, not Unity itself: keeps the keys in a plain text file, "key=value" a
// line, at the path that PLAYERPREFS_FILE gives (playerprefs.txt in the working directory when it is unset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, int> keys;

		static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

		static Dictionary<string, int> Keys => keys ??= !File.Exists(FilePath) ? new Dictionary<string, int>()
			: File.ReadAllLines(FilePath).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));

		public static void SetInt(string key, int value) => Keys[key] = value;

		public static int GetInt(string key) => Keys.TryGetValue(key, out var value) ? value : 0;

		public static void Save() => File.WriteAllLines(FilePath, Keys.Select(pair => pair.Key + "=" + pair.Value));

		// A new scene starts as a new run of the game, with only what was saved.
		internal static void Forget() => keys = null;
	}
}
