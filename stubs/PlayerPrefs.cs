// Stand-in for UnityEngine.PlayerPrefs: int settings kept in a plain text file, one "key=value" line
// each, so progress and settings survive a restart. File: $GAME_PLAYERPREFS, else ~/.runner-playerprefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string path;

        /// <summary>Switches to another file and loads it (tests use a temp file).</summary>
        public static void UseFile(string file)
        {
            path = file;
            values.Clear();
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.LastIndexOf('=');
                if (eq > 0 && int.TryParse(line.Substring(eq + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v))
                {
                    values[line.Substring(0, eq)] = v;
                }
            }
        }

        static void EnsureLoaded()
        {
            if (path != null)
            {
                return;
            }
            string file = Environment.GetEnvironmentVariable("GAME_PLAYERPREFS");
            if (string.IsNullOrEmpty(file))
            {
                file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".runner-playerprefs");
            }
            UseFile(file);
        }

        static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in values)
            {
                lines.Add(kv.Key + "=" + kv.Value.ToString(CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(path, lines);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            EnsureLoaded();
            return values.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            EnsureLoaded();
            values[key] = value;
            // This stub rewrites the whole file on every SetInt, while Unity keeps changes in
            // memory until PlayerPrefs.Save is called or the application quits.
            Save();
        }
    }
}
