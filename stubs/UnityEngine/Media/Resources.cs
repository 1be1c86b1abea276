// Stand-in for Unity's Resources and TextAsset: assets are read from the files of the game's
// Resources folder (text as TextAsset, PNG/JPG as Texture2D, WAV as AudioClip).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {
    public class TextAsset : Object {
        public byte[] bytes { get; internal set; }
        public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
    }

    public static class Resources {
        static string root;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string[] extensions = { ".txt", ".json", ".xml", ".bytes", ".png", ".jpg", ".wav" };

        // The Resources folder; by default the one beside Game.csproj, found walking up from the
        // current directory, then from the program's directory.
        public static string HostRoot {
            get { return root ?? (root = FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppDomain.CurrentDomain.BaseDirectory)); }
            set { root = value; }
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // The first file path + extension that exists and gives an asset of the asked type; null if none.
        public static Object Load(string path, Type type) {
            if (HostRoot == null) return null;
            foreach (string ext in extensions) {
                string file = Path.Combine(HostRoot, path + ext);
                if (!File.Exists(file) || !type.IsAssignableFrom(AssetType(ext))) continue;
                Object asset;
                // Read once, and again when the asset was destroyed (EngineHost.Reset destroys all).
                if (!loaded.TryGetValue(file, out asset) || asset == null) loaded[file] = asset = Read(file, ext);
                return asset;
            }
            return null;
        }

        public static void UnloadUnusedAssets() { }

        static Type AssetType(string ext) {
            if (ext == ".png" || ext == ".jpg") return typeof(Texture2D);
            return ext == ".wav" ? typeof(AudioClip) : typeof(TextAsset);
        }

        static Object Read(string file, string ext) {
            string name = Path.GetFileNameWithoutExtension(file);
            byte[] b = File.ReadAllBytes(file);
            if (ext == ".wav") return AudioClip.FromWav(name, b);
            if (ext == ".txt" || ext == ".json" || ext == ".xml" || ext == ".bytes") return new TextAsset { name = name, bytes = b };
            // A PNG's size is in its header (big-endian, at bytes 16 and 20); a JPG's stays 0.
            bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
            return new Texture2D(png ? BigEndian(b, 16) : 0, png ? BigEndian(b, 20) : 0) { name = name };
        }

        static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }

        static string FindRoot(string dir) {
            for (; dir != null; dir = Path.GetDirectoryName(dir)) {
                string candidate = Path.Combine(dir, "Resources");
                if (File.Exists(Path.Combine(dir, "Game.csproj")) && Directory.Exists(candidate)) return candidate;
            }
            return null;
        }
    }
}
