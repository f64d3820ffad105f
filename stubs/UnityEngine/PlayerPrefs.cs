// Stand-in for Unity's PlayerPrefs: keys kept in a JSON file in Application.persistentDataPath
// ($GAME_DATA_DIR when set), written on every change so a run that ends keeps its state.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> s_values;
        static string s_path;

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                var path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (s_values == null || s_path != path)
                {
                    s_path = path;
                    s_values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                        : new Dictionary<string, JsonElement>();
                }
                return s_values;
            }
        }

        static void Put(string key, object value)
        {
            // Every Set writes the file at once, unlike Unity, which writes only on Save or on
            // quitting.
            Values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }

        public static void SetInt(string key, int value) => Put(key, value);
        public static void SetString(string key, string value) => Put(key, value);
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() => File.WriteAllText(s_path ?? Path.Combine(Application.persistentDataPath, "playerprefs.json"),
            JsonSerializer.Serialize(Values));
    }
}
