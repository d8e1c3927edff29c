using System;
using System.Collections;
using Ixdalor.Core.Base.Common;

namespace Ixdalor.Core.Base.Util
{
    /// <summary>
    /// Reads and writes entries of any non-generic dictionary.
    /// </summary>
    public class DicUtil
    {
        /// <summary>
        /// Sets key to a string, overwriting.
        /// </summary>
        public static void AddStr(IDictionary dic, string key, string value)
        {
            dic[key] = value;
        }

        /// <summary>
        /// Sets key to an int, overwriting.
        /// </summary>
        public static void AddInt(IDictionary dic, string key, int value)
        {
            dic[key] = value;
        }

        /// <summary>
        /// Sets key to an object, overwriting.
        /// </summary>
        public static void AddObj(IDictionary dic, string key, object value)
        {
            dic[key] = value;
        }

        /// <summary>
        /// The value of key as a string; the default where the dictionary is null, the key
        /// missing or the value null.
        /// </summary>
        public static string GetStr(IDictionary dic, string key, string defaultValue)
        {
            object value = dic == null ? null : dic[key];
            return value == null ? defaultValue : Convert.ToString(value);
        }

        /// <summary>
        /// The value of key as an int (a number from JSON arrives as long); the default where
        /// the dictionary is null, the key missing or the value null.
        /// </summary>
        public static int GetInt(IDictionary dic, string key, int defaultValue)
        {
            object value = dic == null ? null : dic[key];
            return value == null ? defaultValue : Convert.ToInt32(value);
        }

        /// <summary>
        /// Writes each entry at debug level.
        /// </summary>
        public static void Dump(IDictionary dic)
        {
            foreach (DictionaryEntry entry in dic)
            {
                MLog.df("{0}={1}", entry.Key, entry.Value);
            }
        }
    }
}
