using Newtonsoft.Json;
using UnityEngine;

namespace Assets.External_Assets.Utils.storage
{
    /// <summary>
    /// Keeps objects in PlayerPrefs as JSON, one key each. A key that is absent or cannot be read
    /// comes back as null.
    /// </summary>
    public static class SimpleLocalStorage
    {
        public static T Get<T>(string key) where T : class
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return null;
            }
            try
            {
                return JsonConvert.DeserializeObject<T>(PlayerPrefs.GetString(key));
            }
            catch (JsonException e)
            {
                Debug.LogWarning("SimpleLocalStorage: " + key + " is unreadable: " + e.Message);
                return null;
            }
        }

        public static void Set(string key, object value)
        {
            PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value));
            PlayerPrefs.Save();
        }
    }
}
