// Stand-in for UnityEngine.PlayerPrefs (Unity engine): ints and strings kept in memory, read from and written to save/prefs.json under the working folder.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;
        static bool persist = true;
        static string File { get { return Path.Combine(Directory.GetCurrentDirectory(), "save", "prefs.json"); } }

        /// <summary>Read back from the file at first use.</summary>
        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                if (!System.IO.File.Exists(File)) return data;
                foreach (var section in JsonDocument.Parse(System.IO.File.ReadAllText(File)).RootElement.EnumerateObject())
                    foreach (var p in section.Value.EnumerateObject())
                        data[p.Name] = section.Name == "int" ? p.Value.GetInt32() : (object)p.Value.GetString();
                return data;
            }
        }

        public static int GetInt(string key) { return Data.TryGetValue(key, out var v) && v is int i ? i : 0; }
        public static string GetString(string key) { return Data.TryGetValue(key, out var v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { Data[key] = value; }
        public static void SetString(string key, string value) { Data[key] = value; }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { Data.Remove(key); }
        public static void DeleteAll() { Data.Clear(); }

        public static void Save()
        {
            // After Reset this returns without writing, so tests never read or change the file;
            // Unity's Save always writes the preferences out.
            if (!persist) return;
            Directory.CreateDirectory(Path.GetDirectoryName(File));
            var sections = new Dictionary<string, Dictionary<string, object>>
            {
                ["int"] = Data.Where(p => p.Value is int).ToDictionary(p => p.Key, p => p.Value),
                ["string"] = Data.Where(p => p.Value is string).ToDictionary(p => p.Key, p => p.Value),
            };
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(sections, new JsonSerializerOptions { WriteIndented = true }));
        }

        /// <summary>For tests: empty prefs that are never read from or written to the file.</summary>
        internal static void Reset() { data = new Dictionary<string, object>(); persist = false; }
    }
}
