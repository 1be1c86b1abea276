// Stand-in for Unity's PlayerPrefs: ints, floats and strings in memory, kept in a file when the
// host gives one (HostPath): read when set, written by Save() and on quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
    public static class PlayerPrefs {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string hostPath;

        // null: memory only. Setting a path replaces the values by the file's, if it exists.
        public static string HostPath {
            get { return hostPath; }
            set {
                hostPath = value;
                // Values set before a path is given are dropped even when no file exists; setting
                // null keeps them.
                if (value != null) {
                    values.Clear();
                    if (File.Exists(value)) Load(value);
                }
            }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value ?? ""; }

        // A key holding another type gives the default, as in Unity.
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

        static T Get<T>(string key, T defaultValue) {
            object v;
            return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        /// <summary>
        /// Unity always writes to its own store. This Save does nothing without a HostPath and
        /// otherwise rewrites the whole file with every key.
        /// </summary>
        public static void Save() {
            if (hostPath == null) return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> e in values) {
                string type = e.Value is int ? "i" : e.Value is float ? "f" : "s";
                string text = e.Value is float ? ((float)e.Value).ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(e.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            File.WriteAllText(hostPath, sb.ToString());
        }

        internal static void EngineQuit() { Save(); }

        // One entry a line: type (i, f, s), key and value, tab-separated, escaped.
        static void Load(string path) {
            foreach (string line in File.ReadAllText(path).Split('\n')) {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[1]), text = Unescape(parts[2]);
                if (parts[0] == "i") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                else if (parts[0] == "f") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                else values[key] = text;
            }
        }

        static string Escape(string s) {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s) {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++) {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length) {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
