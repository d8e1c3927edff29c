// Stand-in for Unity's PlayerPrefs: values kept in memory and written by Save to a file under
// Application.persistentDataPath, which the next process reads back.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// Strings and ints kept between runs.
    /// </summary>
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, string> strings = new Dictionary<string, string>();
            public Dictionary<string, int> ints = new Dictionary<string, int>();
        }

        private static Store store;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Store Current
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : new Store();
                }
                return store;
            }
        }

        /// <summary>The string under key, or "" where there is none.</summary>
        public static string GetString(string key)
        {
            return Current.strings.TryGetValue(key, out string value) ? value : string.Empty;
        }

        /// <summary>Sets the string under key.</summary>
        public static void SetString(string key, string value)
        {
            Current.strings[key] = value;
        }

        /// <summary>The int under key, or 0 where there is none.</summary>
        public static int GetInt(string key)
        {
            return Current.ints.TryGetValue(key, out int value) ? value : 0;
        }

        /// <summary>Sets the int under key.</summary>
        public static void SetInt(string key, int value)
        {
            Current.ints[key] = value;
        }

        /// <summary>Writes all values to the file.</summary>
        public static void Save()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Current));
        }
    }
}
