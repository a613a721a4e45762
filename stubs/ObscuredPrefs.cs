// Stand-in for the anti-cheat plug-in's ObscuredPrefs: a persistent key-value store kept in a JSON
// file. The file's path comes from the PREFS_FILE environment variable (default: prefs.json in the
// user's local application data folder). Values are stored plainly; obscuring them is the
// plug-in's business, not the game's. Save writes the file; quitting the application saves too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        static Dictionary<string, string> values;

        static ObscuredPrefs() { Engine.quitting += Save; }

        internal static string FilePath => Environment.GetEnvironmentVariable("PREFS_FILE") is string p && p != ""
            ? p : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "lane-shooter", "prefs.json");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null) Reload();
                return values;
            }
        }

        /// <summary>Drops unsaved values and reads the file again, as a new launch does.</summary>
        internal static void Reload()
        {
            string path = FilePath;
            values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
        }

        static string Get(string key) => Values.TryGetValue(key, out string v) ? v : null;
        static string Str(IFormattable v) => v.ToString(null, CultureInfo.InvariantCulture);

        public static void SetInt(string key, int value) => Values[key] = Str(value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key) is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetLong(string key, long value) => Values[key] = Str(value);
        public static long GetLong(string key, long defaultValue = 0) => Get(key) is string v ? long.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key) is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetBool(string key, bool value) => Values[key] = value ? "1" : "0";
        public static bool GetBool(string key, bool defaultValue = false) => Get(key) is string v ? v == "1" : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;
        public static string GetString(string key, string defaultValue = "") => Get(key) ?? defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, JsonSerializer.Serialize(Values));
        }
    }
}
