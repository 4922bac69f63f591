// Stand-in for Unity's Resources, PlayerPrefs and JsonUtility: not Unity. Resources serves the
// prefabs that the start registers, else a blank placeholder (missing art); PlayerPrefs keeps typed
// values in memory and writes them to a JSON file on Save; JsonUtility hands on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Registers an asset by path; a GameObject leaves the scene and becomes a prefab.</summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go) { go.asset = true; GameObject.roots.Remove(go); }
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            assets[path] = asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (!assets.TryGetValue(path, out var asset) || !(asset is T))
                Add(path, asset = typeof(T) == typeof(Sprite) ? new Sprite() : (Object)new GameObject());
            return asset as T;
        }
    }

    /// <summary>The save file: MINER_PREFS, else prefs.json under the user's config folder.</summary>
    public static class PlayerPrefs
    {
        public class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        public static readonly string path = Environment.GetEnvironmentVariable("MINER_PREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "idle-miner", "prefs.json");
        private static Store store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();

        public static bool HasKey(string key) { return store.ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { store.ints.Remove(key); store.floats.Remove(key); store.strings.Remove(key); }
        public static void DeleteAll() { store = new Store(); }
        public static void SetInt(string key, int value) { DeleteKey(key); store.ints[key] = value; }
        public static void SetFloat(string key, float value) { DeleteKey(key); store.floats[key] = value; }
        public static void SetString(string key, string value) { DeleteKey(key); store.strings[key] = value; }
        public static int GetInt(string key) { return store.ints.TryGetValue(key, out var v) ? v : 0; }
        public static float GetFloat(string key) { return store.floats.TryGetValue(key, out var v) ? v : 0; }
        public static string GetString(string key) { return store.strings.TryGetValue(key, out var v) ? v : ""; }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    public static class JsonUtility
    {
        /// <summary>Public fields, numbers also given as strings, enums as numbers; NonSerialized fields skipped.</summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = JsonNumberHandling.AllowReadingFromString,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    info =>
                    {
                        for (int i = info.Properties.Count - 1; i >= 0; i--)
                            if (info.Properties[i].AttributeProvider?.IsDefined(typeof(NonSerializedAttribute), false) == true) info.Properties.RemoveAt(i);
                    }
                }
            }
        };

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }
}
